/*
 * Plain data carriers describe a client machine: printers, hardware devices, network adapters,
 * geographic positions and login actions. Each kind comes as a single-entry class plus a wrapper
 * class holding an array of those entries. Every entry repeats the same leading fields (Time,
 * TimeStatusIndex, DomainName, Username), so records of different kinds can be matched on them.
 * The types hold values only; nothing here validates, converts or cross-checks them. All array
 * wrappers share one getter rule: an unset array reads back as a stored empty array, never null.
 */
namespace TeltaNia.BRAVELIA.Data.OpenService
{
   /// <summary>
   /// One printer record. The class passes its own type to BaseSerializableData, the same
   /// self-referencing pattern DDemo_Down uses with DataReturnBase. Unlike the other entry kinds,
   /// no array wrapper for it appears here.
   /// </summary>
   public class DClientDataPrinterInformation : BaseSerializableData<DClientDataPrinterInformation>, IBaseSerializableData
   {
      /// <summary>
      /// DebuggerBrowsable Never hides every backing field from debugger windows, so each value
      /// shows once, through its property, instead of twice.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private System.DateTime zTime;
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zTimeStatusIndex;
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zDomainName;
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zUsername;
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zPrinterName;
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zPrinterType;
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zPrinterState;
      /// <summary>
      /// This yes/no value is a string, not a bool, so "True", "true" and "1" are all kept verbatim
      /// and are three different values. Any code testing it must agree on the exact spelling with
      /// whatever filled it.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zPrinterIsDefault;
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zAdditionalData;
      public System.DateTime Time
      {
         // DebuggerStepThrough makes the debugger step over these one-line accessors rather than
         // into them; breakpoints placed inside them are skipped when stepping.
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zTime;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zTime = value;
      }
      public string TimeStatusIndex
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zTimeStatusIndex;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zTimeStatusIndex = value;
      }
      public string DomainName
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zDomainName;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zDomainName = value;
      }
      public string Username
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zUsername;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zUsername = value;
      }
      public string PrinterName
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zPrinterName;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zPrinterName = value;
      }
      public string PrinterType
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zPrinterType;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zPrinterType = value;
      }
      public string PrinterState
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zPrinterState;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zPrinterState = value;
      }
      public string PrinterIsDefault
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zPrinterIsDefault;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zPrinterIsDefault = value;
      }
      public string AdditionalData
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zAdditionalData;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zAdditionalData = value;
      }
   }
   /// <summary>
   /// Wrapper that carries a batch of hardware device records as one serializable object. It holds
   /// nothing but the array, so order and duplicates are whatever the caller put in.
   /// </summary>
   public class DClientDataHardwareDeviceInformationData : BaseSerializableData<DClientDataHardwareDeviceInformationData>, IBaseSerializableData
   {
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private DClientDataHardwareDeviceInformation[] zClientDataHardwareDeviceInformationArray;
      public DClientDataHardwareDeviceInformation[] ClientDataHardwareDeviceInformationArray
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zClientDataHardwareDeviceInformationArray ?? (this.zClientDataHardwareDeviceInformationArray = new DClientDataHardwareDeviceInformation[0]);
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zClientDataHardwareDeviceInformationArray = value;
      }
   }
   /// <summary>
   /// One device record. It mirrors the printer record's first four fields and its AdditionalData,
   /// with device identity and state in between.
   /// </summary>
   public class DClientDataHardwareDeviceInformation : BaseSerializableData<DClientDataHardwareDeviceInformation>, IBaseSerializableData
   {
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private System.DateTime zTime;
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zTimeStatusIndex;
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zDomainName;
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zUsername;
      /// <summary>
      /// The identifier is free text. Nothing here enforces uniqueness, so an array may hold two
      /// entries with the same DeviceId.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zDeviceId;
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zDeviceKind;
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zDeviceName;
      /// <summary>
      /// The default and enabled flags are strings like PrinterIsDefault, stored verbatim without
      /// any mapping to true or false.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zDeviceIsDefault;
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zDeviceIsEnabled;
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zAdditionalData;
      public System.DateTime Time
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zTime;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zTime = value;
      }
      public string TimeStatusIndex
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zTimeStatusIndex;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zTimeStatusIndex = value;
      }
      public string DomainName
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zDomainName;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zDomainName = value;
      }
      public string Username
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zUsername;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zUsername = value;
      }
      public string DeviceId
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zDeviceId;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zDeviceId = value;
      }
      public string DeviceKind
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zDeviceKind;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zDeviceKind = value;
      }
      public string DeviceName
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zDeviceName;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zDeviceName = value;
      }
      public string DeviceIsDefault
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zDeviceIsDefault;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zDeviceIsDefault = value;
      }
      public string DeviceIsEnabled
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zDeviceIsEnabled;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zDeviceIsEnabled = value;
      }
      public string AdditionalData
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zAdditionalData;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zAdditionalData = value;
      }
   }
   /// <summary>
   /// Wrapper for a batch of network adapter records, with the same lazily created empty array as
   /// the other wrappers.
   /// </summary>
   public class DClientDataNetworkInformationData : BaseSerializableData<DClientDataNetworkInformationData>, IBaseSerializableData
   {
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private DClientDataNetworkInformation[] zClientDataNetworkInformationArray;
      public DClientDataNetworkInformation[] ClientDataNetworkInformationArray
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zClientDataNetworkInformationArray ?? (this.zClientDataNetworkInformationArray = new DClientDataNetworkInformation[0]);
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zClientDataNetworkInformationArray = value;
      }
   }
   /// <summary>
   /// One network adapter record, and the widest entry type. Apart from Time, every field is a
   /// string, so addresses, masks, speeds and states reach this class already formatted.
   /// </summary>
   public class DClientDataNetworkInformation : BaseSerializableData<DClientDataNetworkInformation>, IBaseSerializableData
   {
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private System.DateTime zTime;
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zTimeStatusIndex;
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zDomainName;
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zUsername;
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zDeviceNetworkType;
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zDeviceNetworkName;
      /// <summary>
      /// Speed is text, so no unit is fixed and no arithmetic happens here. "100" and "100 Mbps"
      /// are both accepted and stay different values.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zDeviceNetworkSpeed;
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zDeviceNetworkId;
      /// <summary>
      /// Hardware and IP addresses are plain strings with no format check. DeviceIPAddressType sits
      /// beside the address as a separate free-text value rather than being derived from it.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zDeviceHardwareAddress;
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zDeviceIPAddressType;
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zDeviceIPAddress;
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zDeviceNetworkMask;
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zGatewayIPAddress;
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zGatewayHardwareAddress;
      /// <summary>
      /// DNS and WINS servers each get exactly two fixed slots per entry. With three DNS servers,
      /// only two can be stored in one record; the third has no field.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zDnsServerOneIPAddress;
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zDnsServerTwoIPAddress;
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zWinsServerOneIPAddress;
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zWinsServerTwoIPAddress;
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zDhcpServerIPAddress;
      /// <summary>
      /// The proxy is one string. Host, port or any other parts are not separated here.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zProxyServer;
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zExternalIPAddress;
      /// <summary>
      /// Both connection statuses are free text set by the sender; nothing in this class computes
      /// them from the address fields.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zDomainConnectionStatus;
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zInternetConnectionStatus;
      /// <summary>
      /// AdditionalData closes every entry type. It is unstructured text whose content no code here
      /// reads.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zAdditionalData;
      public System.DateTime Time
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zTime;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zTime = value;
      }
      public string TimeStatusIndex
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zTimeStatusIndex;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zTimeStatusIndex = value;
      }
      public string DomainName
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zDomainName;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zDomainName = value;
      }
      public string Username
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zUsername;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zUsername = value;
      }
      public string DeviceNetworkType
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zDeviceNetworkType;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zDeviceNetworkType = value;
      }
      public string DeviceNetworkName
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zDeviceNetworkName;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zDeviceNetworkName = value;
      }
      public string DeviceNetworkSpeed
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zDeviceNetworkSpeed;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zDeviceNetworkSpeed = value;
      }
      public string DeviceNetworkId
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zDeviceNetworkId;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zDeviceNetworkId = value;
      }
      public string DeviceHardwareAddress
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zDeviceHardwareAddress;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zDeviceHardwareAddress = value;
      }
      public string DeviceIPAddressType
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zDeviceIPAddressType;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zDeviceIPAddressType = value;
      }
      public string DeviceIPAddress
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zDeviceIPAddress;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zDeviceIPAddress = value;
      }
      public string DeviceNetworkMask
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zDeviceNetworkMask;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zDeviceNetworkMask = value;
      }
      public string GatewayIPAddress
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zGatewayIPAddress;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zGatewayIPAddress = value;
      }
      public string GatewayHardwareAddress
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zGatewayHardwareAddress;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zGatewayHardwareAddress = value;
      }
      public string DnsServerOneIPAddress
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zDnsServerOneIPAddress;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zDnsServerOneIPAddress = value;
      }
      public string DnsServerTwoIPAddress
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zDnsServerTwoIPAddress;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zDnsServerTwoIPAddress = value;
      }
      public string WinsServerOneIPAddress
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zWinsServerOneIPAddress;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zWinsServerOneIPAddress = value;
      }
      public string WinsServerTwoIPAddress
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zWinsServerTwoIPAddress;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zWinsServerTwoIPAddress = value;
      }
      public string DhcpServerIPAddress
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zDhcpServerIPAddress;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zDhcpServerIPAddress = value;
      }
      public string ProxyServer
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zProxyServer;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zProxyServer = value;
      }
      public string ExternalIPAddress
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zExternalIPAddress;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zExternalIPAddress = value;
      }
      public string DomainConnectionStatus
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zDomainConnectionStatus;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zDomainConnectionStatus = value;
      }
      public string InternetConnectionStatus
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zInternetConnectionStatus;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zInternetConnectionStatus = value;
      }
      public string AdditionalData
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zAdditionalData;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zAdditionalData = value;
      }
   }
   /// <summary>
   /// Wrapper for a batch of position records, following the same array rule as the other wrappers.
   /// </summary>
   public class DClientDataGeoPositionInformationData : BaseSerializableData<DClientDataGeoPositionInformationData>, IBaseSerializableData
   {
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private DClientDataGeoPositionInformation[] zClientDataGeoPositionInformationArray;
      public DClientDataGeoPositionInformation[] ClientDataGeoPositionInformationArray
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zClientDataGeoPositionInformationArray ?? (this.zClientDataGeoPositionInformationArray = new DClientDataGeoPositionInformation[0]);
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zClientDataGeoPositionInformationArray = value;
      }
   }
   /// <summary>
   /// One position record: the shared leading fields, a free-text Status, and three double
   /// coordinates.
   /// </summary>
   public class DClientDataGeoPositionInformation : BaseSerializableData<DClientDataGeoPositionInformation>, IBaseSerializableData
   {
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private System.DateTime zTime;
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zTimeStatusIndex;
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zDomainName;
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zUsername;
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zStatus;
      /// <summary>
      /// The coordinates are doubles that default to 0.0. An entry whose position was never set
      /// reads as altitude 0, latitude 0, longitude 0, which these fields alone cannot tell apart
      /// from a real reading there. The separate Status string is the only other value stored with
      /// them.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private double zAltitude;
      /// <summary>
      /// No range check applies, so a latitude of 200 or NaN is stored exactly as given. No unit is
      /// fixed by this class either.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private double zLatitude;
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private double zLongitude;
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zAdditionalData;
      public System.DateTime Time
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zTime;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zTime = value;
      }
      public string TimeStatusIndex
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zTimeStatusIndex;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zTimeStatusIndex = value;
      }
      public string DomainName
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zDomainName;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zDomainName = value;
      }
      public string Username
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zUsername;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zUsername = value;
      }
      public string Status
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zStatus;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zStatus = value;
      }
      public double Altitude
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zAltitude;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zAltitude = value;
      }
      public double Latitude
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zLatitude;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zLatitude = value;
      }
      public double Longitude
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zLongitude;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zLongitude = value;
      }
      public string AdditionalData
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zAdditionalData;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zAdditionalData = value;
      }
   }

   // LOGINACTION
   public class DClientDataLoginActionInformationData : BaseSerializableData<DClientDataLoginActionInformationData>, IBaseSerializableData
   {
      /// <summary>
      /// Wrapper for a batch of login action records, using the same never-null array getter as the
      /// other wrappers.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private DClientDataLoginActionInformation[] zClientDataLoginActionInformationArray;
      public DClientDataLoginActionInformation[] ClientDataLoginActionInformationArray
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zClientDataLoginActionInformationArray ?? (this.zClientDataLoginActionInformationArray = new DClientDataLoginActionInformation[0]);
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zClientDataLoginActionInformationArray = value;
      }
   }

   /// <summary>
   /// One login action record. Unlike the other entry types, it names no base class and no
   /// interface, so it carries only the eight values declared here. It also has no AdditionalData
   /// field.
   /// </summary>
   public class DClientDataLoginActionInformation
   {
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private System.DateTime zTime;
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zTimeStatusIndex;
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zDomainName;
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zUsername;
      /// <summary>
      /// A NetBIOS domain name is kept next to DomainName as a separate string, so the two forms of
      /// the domain can be recorded side by side. Nothing here checks that they agree.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zNetbiosDomainName;
      /// <summary>
      /// Action, AuthenticationMethod and AuthenticationRef are free text with no fixed set of
      /// allowed values in this class, so any string, including null, is stored.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zAction;
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zAuthenticationMethod;
      [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
      private string zAuthenticationRef;

      /// <summary>
      /// Same DateTime rule as the other entries: it stays DateTime.MinValue until set, and its
      /// Kind is kept without conversion.
      /// </summary>
      public System.DateTime Time
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zTime;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zTime = value;
      }
      public string TimeStatusIndex
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zTimeStatusIndex;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zTimeStatusIndex = value;
      }
      public string DomainName
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zDomainName;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zDomainName = value;
      }
      public string Username
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zUsername;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zUsername = value;
      }
      public string NetbiosDomainName
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zNetbiosDomainName;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zNetbiosDomainName = value;
      }
      public string Action
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zAction;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zAction = value;
      }
      public string AuthenticationMethod
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zAuthenticationMethod;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zAuthenticationMethod = value;
      }
      public string AuthenticationRef
      {
         [System.Diagnostics.DebuggerStepThrough()]
         get => this.zAuthenticationRef;
         [System.Diagnostics.DebuggerStepThrough()]
         set => this.zAuthenticationRef = value;
      }
   }
}
