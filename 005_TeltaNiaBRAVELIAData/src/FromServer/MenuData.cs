/*
 * Carries a server-supplied menu. DMenuDataFS holds a list of MenuItemFS entries. Each entry
 * describes one menu item by string identifiers for its track, variant, profile, category,
 * subcategory, texts and icon, plus raw strings for actions, authentications, arguments and extra
 * data. Texts and icons are given as ids, not as resolved values.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

using TeltaNia.Common.Util;
using TeltaNia.Crypto.Contract.Interface;

namespace TeltaNia.BRAVELIA.Data.FromServer
{
    public class DMenuDataFS : BasicDataOutFS<DMenuDataFS>, IBasicDataOutFS, IBaseSerializableData
    {
        string IBaseSerializableData.Serialize(ICryptoEngine _CryptoEngine)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// No initializer, so the list stays null until it is assigned.
        /// </summary>
        public List<MenuItemFS> MenuItemList { get; set; }
    }

    public class MenuItemFS
    {
        public string TrackId { get; set; }
        public string TrackVariantId { get; set; }
        public string ProfileId { get; set; }
        public string TrackClientTag { get; set; }
        public string TrackTag { get; set; }
        public string TrackActions { get; set; }
        public string TrackAuthentications { get; set; }
        public string MenuCategoryId { get; set; }
        public string MenuSubCategoryId { get; set; }
        public string MenuTitleTextId { get; set; }
        public string MenuDetailTextId { get; set; }
        public string MenuExtraTextId { get; set; }
        public string MenuIconId { get; set; }
        public string MenuArguments { get; set; }
        public string AdditionalData { get; set; }

        /// <summary>
        /// Formatting is handed to ToStringSupport, which receives the whole item.
        /// </summary>
        public override string ToString()
        {
            return new ToStringSupport().ToString(this);
        }
    }
}
