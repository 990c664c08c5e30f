namespace NorneZo.Properties
{
    /// <summary>
    /// Plain texts of the program's named resources. The texts hidden behind keys are not here;
    /// they stay with their lookups.
    /// </summary>
    internal class Resources
    {
        internal static string MessageCaption { get { return System.Windows.Forms.Application.ProductName; } }
        internal static string InvalidValue { get { return "The value is not valid."; } }
        internal static string ConfirmDelete { get { return "Delete the selected tags?"; } }
        internal static string ImportTagDataFailed { get { return "The tags could not be taken over: {0}"; } }
        internal static string TagDataInvalid { get { return "The tag list is not valid."; } }
        internal static string ValidationFailed { get { return "The check failed."; } }
        internal static string StatusBusy { get { return "Communicating"; } }
        internal static string StatusReadOnly { get { return "Read-only"; } }
        internal static string StatusBatch { get { return "Batch"; } }
        internal static string StatusChecked { get { return "Checked"; } }
        internal static string LoadTagsFailed { get { return "The tags could not be loaded."; } }
        internal static string SessionStarted { get { return "Communication started."; } }
        internal static string SessionStopped { get { return "Communication stopped."; } }
        internal static string StartText { get { return "Start"; } }
        internal static string StartToolTip { get { return "Start communication"; } }
        internal static string StopText { get { return "Stop"; } }
        internal static string StopToolTip { get { return "Stop communication"; } }
        internal static string ValueRequired { get { return "A value is required."; } }
        internal static string InvalidNumber { get { return "The number is not valid."; } }
        internal static string NameTooLong { get { return "The name is longer than {0} characters."; } }
        internal static string CommentRequired { get { return "An address is required."; } }
        internal static string BitOutOfRange { get { return "The bit number must be 0 to 15."; } }
        internal static string InvalidComment { get { return "The address is not valid."; } }
        internal static string TagIdNegative { get { return "The id must not be negative."; } }
        internal static string TagIdDuplicate { get { return "The id is used by another tag."; } }
        internal static string TextTooLong { get { return "The text is longer than {0} characters."; } }
        internal static string AddinLoadErrorFormat { get { return "The add-ins could not be loaded: {0}"; } }
        internal static string InvalidTagNameMessage { get { return "The name is not valid."; } }
        internal static string ParameterDescription1 { get { return "Parameter 1"; } }
        internal static string ParameterDescription2 { get { return "Parameter 2"; } }
        internal static string ParameterDescription3 { get { return "Parameter 3"; } }
        internal static string ParameterDescription4 { get { return "Parameter 4"; } }
        internal static string ParameterDescription5 { get { return "Parameter 5"; } }
        internal static string ParameterDescription6 { get { return "Parameter 6"; } }
        internal static string ParameterDescription7 { get { return "Parameter 7"; } }
        internal static string ParameterDescription8 { get { return "Parameter 8"; } }
        internal static string ParameterDescription9 { get { return "Parameter 9"; } }
        internal static string ParameterDescription10 { get { return "Parameter 10"; } }
        internal static string ParameterDescription11 { get { return "Parameter 11"; } }
        internal static string ParameterDescription12 { get { return "Parameter 12"; } }
        internal static string ParameterDescription13 { get { return "Parameter 13"; } }
        internal static string ParameterDescription14 { get { return "Parameter 14"; } }
        internal static string ParameterDescription15 { get { return "Parameter 15"; } }
        internal static string ParameterDescription16 { get { return "Parameter 16"; } }
        internal static string ParameterDescription17 { get { return "Parameter 17"; } }

        internal class TagForm
        {
            internal static string Decimal { get { return "Decimal"; } }
            internal static string Hex { get { return "Hex"; } }
        }
    }
}
