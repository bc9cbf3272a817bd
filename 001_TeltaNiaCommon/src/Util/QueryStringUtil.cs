using System;
using System.Collections.Specialized;
using System.Web;

namespace TeltaNia.Common.Util
{
	public class QueryStringUtil
	{
		QueryStringUtil()
		{
		}
		public static StringDictionary GetDictionary(String _queryString)
		{
			return GetDictionary(_queryString, false);
		}

		public static StringDictionary GetDictionary(String _queryString, bool _urlDecode)
		{
			var li = new StringDictionary();

			// A null query string throws here.
			var arr = _queryString.Split(';');
			var m = arr.Length;

			for (var i = 0; i < m; i++)
			{
				var param = arr[i];
				// Each segment is split before decoding, so an encoded '=' stays in the value;
				// name and value are decoded only when _urlDecode asks for it.
				var pair = param.Split('=');
				// Segments without exactly one '=' are skipped.
				if (pair.Length != 2)
					continue;

				var name = pair[0];
				var value = pair[1];

				if (_urlDecode)
				{
					name = HttpUtility.UrlDecode(name);
					value = HttpUtility.UrlDecode(value);
				}

				// StringDictionary stores keys in lowercase and throws on a duplicate name.
				li.Add(name, value);
			}

			return li;
		}
	}
}
