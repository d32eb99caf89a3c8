/*
 * Holds the full configuration of one device as a single flat row: identity and network address,
 * communication settings, import choices, time and access roles, and vendor-specific groups such
 * as Suprema, Anviz, LED panel, Fleet and MultiBio fields. Many numbers start at fixed non-zero
 * values or at -1 rather than 0, and several Guids start at fixed literals, so a new instance is
 * far from all zeros.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos {
    /// <summary>
    /// Table mapping for reading and writing with database
    /// </summary>
    [TableName("Devices")]
    public class DeviceDto {

        [Key]
        public Guid IdDevices { get; set; } = Guid.NewGuid();

        public string Name { get; set; } = string.Empty;

        public string Location { get; set; } = string.Empty;

        public string IpAddress { get; set; } = string.Empty;

        public Guid Type { get; set; } = Guid.Empty;

        /// <summary>
        /// Number, TimerInterval, Interval, Attenuator and InbioEventTrigger start at -1 rather
        /// than 0, so a new instance can be told apart from one where these were set to 0.
        /// </summary>
        public int Number { get; set; } = -1;

        /// <summary>
        /// GprsPort starts at 4368, while Port and PortNumber have no initializer and start at 0,
        /// so the three port fields are set independently.
        /// </summary>
        public int GprsPort { get; set; } = 4368;

        public bool Ethernet { get; set; } = false;

        public int TimerInterval { get; set; } = -1;

        public int Password { get; set; }

        public string SerialNumber { get; set; } = string.Empty;

        public int Port { get; set; }

        /// <summary>
        /// Code starts as a single space, not an empty string, so string.IsNullOrEmpty is false on
        /// a new instance while string.IsNullOrWhiteSpace is true.
        /// </summary>
        public string Code { get; set; } = " ";

        public int VersionFingerPrint { get; set; } = 9;

        public int DeviceTimeZone { get; set; } = 99;

        public int PortNumber { get; set; }

        public int BaundRate { get; set; }

        public bool Enable { get; set; }

        public string CommunicationLogin { get; set; } = string.Empty;

        public string CommunicationPassword { get; set; } = string.Empty;

        public string Adress { get; set; } = string.Empty;

        public int Interval { get; set; } = -1;

        public int Attenuator { get; set; } = -1;

        /// <summary>
        /// Fixed Guid literals are the defaults here and in IntegrationDevice,
        /// IdMovimentsDirection, IdCostCenter and IdCostCenterAffectation, so a new device carries
        /// these ids rather than Guid.Empty.
        /// </summary>
        public Guid IdCardType { get; set; } = new Guid("86a42c4c-6c88-4048-abb6-3cf5bcec09c9");

        public bool IsGPRS { get; set; }

        public bool ImportFingerPrints { get; set; } = false;

        public bool ProcessMoviment { get; set; } = true;

        public int EnrollNumber { get; set; }

        public bool ImportFaces { get; set; } = false;

        public bool BufferMode { get; set; }

        public int ReleaseTime { get; set; }

        /// <summary>
        /// TimeOpen defaults to 3900, while ReleaseTime has no initializer and starts at 0.
        /// </summary>
        public int TimeOpen { get; set; } = 3900;

        public bool Button { get; set; } = false;

        public bool ControlParkingLot { get; set; }

        public bool ManualClosing { get; set; }

        public int AppId { get; set; } = 14;

        public bool IsAdms { get; set; } = false;

        public int NodeId { get; set; } = 1;

        /// <summary>
        /// IsTimeDevice and IsAccessDevice both start true on a new device.
        /// </summary>
        public bool IsTimeDevice { get; set; } = true;

        public bool IsAccessDevice { get; set; } = true;

        public int AnvizMode { get; set; } = 0;

        public int SupremaMode { get; set; } = 0;

        /// <summary>
        /// EntryValue is the only float field in the class.
        /// </summary>
        public float EntryValue { get; set; } = 0;

        public DateTime LastCommunication { get; set; } = DateTime.MinValue;

        public bool ImportPalm { get; set; } = false;

        public bool DeleteMovimentsAfterImport { get; set; } = false;

        public int Antipassback { get; set; } = 0;

        public int InbioEventTrigger { get; set; } = -1;

        public bool IsIntegrated { get; set; } = false;

        /// <summary>
        /// This is the same Guid literal as IdCostCenterAffectation at the end of the class, so
        /// both links start equal; changing only one default makes them differ on new devices.
        /// </summary>
        public Guid IdCostCenter { get; set; } = new Guid("623e6c22-5f51-469d-851e-818b95d5bf32");

        public Guid IntegrationDevice { get; set; } = new Guid("1b427d1e-48e0-43b4-b960-30020af78eaa");

        public bool NeedCardConversion { get; set; } = false;

        public DateTime LastEmailSend { get; set; } = DateTime.MinValue;

        public bool NeedSentTwoCards { get; set; } = false;

        public int NumberToAddTwoCards { get; set; } = 0;

        public string PushVersion { get; set; } = string.Empty;

        public Guid IdDevicesTypeModel { get; set; } = Guid.Empty;

        public Guid IdDevicesTypeBrand { get; set; } = Guid.Empty;

        /// <summary>
        /// Allow the device to use the groups from system settings
        /// </summary>
        public bool UseGroups { get; set; } = true;

        public Guid IdMovimentsDirection { get; set; } = new Guid("6140760b-0c4b-46d3-9cf9-4b00e8ffb793");

        public bool AllMovsTimeAndAccess { get; set; } = false;

        public int AddHoursInDaylightSavings { get; set; } = 0;

        public string MultiBioData { get; set; } = string.Empty;

        public string MultiBioPhoto { get; set; } = string.Empty;

        public string MultiBioVersion { get; set; } = string.Empty;

        public int LedPanelWindows { get; set; }

        public int LedPanelWidth { get; set; }

        public int LedPanelHeight { get; set; }

        public int SupremaDoorRelay { get; set; }

        public Guid DefaultTimeZones { get; set; } = Guid.Empty;

        public bool SupremaUseFullAccess { get; set; } = false;

        public bool SupremaUseServerMatching { get; set; } = false;

        public string SupremaDoorName { get; set; } = string.Empty;

        /// <summary>
        /// SupremaDoorOpenTime starts at 3 and SupremaAuthTimeout at 10, while SupremaDoorRelay and
        /// the two exit button fields start at 0.
        /// </summary>
        public int SupremaDoorOpenTime { get; set; } = 3;

        public int SupremaAuthTimeout { get; set; } = 10;

        public string SupremaAuthMode { get; set; } = string.Empty;

        public int ValueAddInSummerTime { get; set; } = 0;

        public int TimezonePushDevices { get; set; } = 0;

        public bool OnlyOperationsNotCompleted { get; set; } = false;

        public string TemplateStatic { get; set; } = string.Empty;

        public string TemplateDynamic { get; set; } = string.Empty;

        /// <summary>
        /// LedPanelTextColor defaults to the text "White" and LedPanelFont to 12, while the LED
        /// panel window, width and height have no initializer and start at 0.
        /// </summary>
        public string LedPanelTextColor { get; set; } = "White";

        public int LedPanelFont { get; set; } = 12;

        public int NumberLinesPerPageTemplateDynamic { get; set; } = 0;

        public int SecondsLinesSwitchTemplateDynamic { get; set; } = 0;

        public string DescriptionOfHtml { get; set; } = string.Empty;

        public bool TimeAndAccessMovementDefinedInDevice { get; set; } = false;

        public bool ExclusiveTaskDevice { get; set; } = false;

        public int SecondsToIgnoreMovementsFromIntegrationDevice { get; set; } = 0;

        public bool UseHttps { get; set; } = false;

        public int SupremaExitButtonPort { get; set; } = 0;

        public int SupremaExitButtonSwitchType { get; set; } = 0;

        /// <summary>
        /// The Fleet fields form one group: FleetActive starts false, and the URL, username,
        /// password and Imei strings start empty.
        /// </summary>
        public bool FleetActive { get; set; } = false;

        public string FleetURL { get; set; } = string.Empty;

        public string FleetUsername { get; set; } = string.Empty;

        public string FleetPassword { get; set; } = string.Empty;

        public string FleetImei { get; set; } = string.Empty;

        public int SupremaTimezone { get; set; } = 0;

        public bool SupremaUserEx { get; set; } = false;

        /// <summary>
        /// SupremaSyncTime is the only Suprema flag that defaults to true.
        /// </summary>
        public bool SupremaSyncTime { get; set; } = true;

        public Guid IdCostCenterAffectation { get; set; } = new Guid("623e6c22-5f51-469d-851e-818b95d5bf32");
    }
}
