using App.Storage;

namespace NorneZo.Scripting.Data
{
    /// <summary>
    /// Element names of the tag list file, taken from the constants ProjectConfig and TagItem2
    /// declare.
    /// </summary>
    internal static class XmlName
    {
        public const string Root = "Root";
        public const string PortName = ProjectConfig.PortNameElement;
        public const string LibName = ProjectConfig.LibNameElement;
        public const string Type = ProjectConfig.TypeElement;
        public const string Parameter = ProjectConfig.ParameterElement;
        public const string Option = ProjectConfig.OptionElement;
        public const string Tag = ProjectConfig.TagElement;
        public const string MonitorInterval = ProjectConfig.MonitorIntervalElement;
        public const string ServerSettings = ProjectConfig.ServerSettingsElement;
        public const string Address = ProjectConfig.AddressElement;
        public const string Port = ProjectConfig.PortElement;
        public const string DataNumerical = TagItem2.DataNumericalElement;
        public const string DisplayFormat = "DisplayFormat";
        public const string DeviceName = TagItem2.DeviceNameElement;
        public const string DataType = TagItem2.DataTypeElement;
        public const string Count = TagItem2.CountElement;
        public const string Monitor = TagItem2.MonitorElement;
        public const string Notify = TagItem2.NotifyElement;
        public const string Name = TagItem2.NameElement;
        public const string Comment = TagItem2.CommentElement;
    }

    /// <summary>
    /// Texts of the tag list file's messages.
    /// </summary>
    internal static class StringResources
    {
        public const string Error_TagXmlRootElementNotFound = "The root element {0} was not found in {1}.";
        public const string Message_Error = "Error";
    }
}
