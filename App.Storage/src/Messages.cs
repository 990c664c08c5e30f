namespace App.Storage
{
	/// <summary>
	/// Message texts. Each ID_nnnnn text is hidden and stands as its own name; the named texts
	/// are plain.
	/// </summary>
	internal static class Messages
	{
		internal const string Caption = "NorneZo";

		internal const string Error = "Error";

		internal const string InvalidArguments = "The command line arguments are invalid.";

		internal const string NoSearchText = "Enter a search text first.";

		internal const string NoColumnSelected = "Select a column first.";

		internal const string ColumnNotEditable = "The column {0} cannot be edited.";

		internal const string ConfirmClear = "Clear all tags?";

		internal const string NoTagListOpen = "Open or create a tag list first.";

		internal const string TagListAlreadyOpen = "This file is already open in another tab.";

		internal const string SaveChanges = "Save the changes to {0}?";

		internal const string EditorBusy = "The tag list is communicating. Stop it before closing its tab.";

		internal const string StopRunningEditors = "Tag lists are still communicating. Stop them and close?";

		internal const string ViewLevelNotChanged = "The view level could not be changed.";

		internal const string ScriptFileMissing = "The script file does not exist.";

		internal const string WrongLicenseKey = "The licence key does not fit this computer.";

		internal const string TagListFilter = "Tag lists (*.xml)|*.xml|All files (*.*)|*.*";

		internal const string ScriptFilter = "C# scripts (*.cs)|*.cs|All files (*.*)|*.*";

		internal const string ID_10407 = nameof(ID_10407);
		internal const string ID_10416 = nameof(ID_10416);
		internal const string ID_10450 = nameof(ID_10450);
		internal const string ID_10483 = nameof(ID_10483);
		internal const string ID_10490 = nameof(ID_10490);
		internal const string ID_10499 = nameof(ID_10499);
		internal const string ID_10545 = nameof(ID_10545);
		internal const string ID_10622 = nameof(ID_10622);
		internal const string ID_10645 = nameof(ID_10645);
		internal const string ID_10699 = nameof(ID_10699);
		internal const string ID_10746 = nameof(ID_10746);
		internal const string ID_10779 = nameof(ID_10779);
		internal const string ID_10826 = nameof(ID_10826);
		internal const string ID_10917 = nameof(ID_10917);
		internal const string ID_10958 = nameof(ID_10958);
		internal const string ID_10983 = nameof(ID_10983);
		internal const string ID_11010 = nameof(ID_11010);
		internal const string ID_11068 = nameof(ID_11068);
		internal const string ID_11162 = nameof(ID_11162);
		internal const string ID_11185 = nameof(ID_11185);
		internal const string ID_11231 = nameof(ID_11231);
		internal const string ID_11237 = nameof(ID_11237);
		internal const string ID_11273 = nameof(ID_11273);
		internal const string ID_11298 = nameof(ID_11298);
		internal const string ID_11334 = nameof(ID_11334);
		internal const string ID_11367 = nameof(ID_11367);
		internal const string ID_11406 = nameof(ID_11406);
		internal const string ID_11412 = nameof(ID_11412);
		internal const string ID_11455 = nameof(ID_11455);
		internal const string ID_11482 = nameof(ID_11482);
		internal const string ID_11497 = nameof(ID_11497);
		internal const string ID_11504 = nameof(ID_11504);
		internal const string ID_11509 = nameof(ID_11509);
		internal const string ID_11521 = nameof(ID_11521);
		internal const string ID_11524 = nameof(ID_11524);
		internal const string ID_11531 = nameof(ID_11531);
		internal const string ID_11532 = nameof(ID_11532);
		internal const string ID_11534 = nameof(ID_11534);
		internal const string ID_11537 = nameof(ID_11537);
		internal const string ID_11544 = nameof(ID_11544);
		internal const string ID_11585 = nameof(ID_11585);
		internal const string ID_11603 = nameof(ID_11603);
		internal const string ID_11612 = nameof(ID_11612);
		internal const string ID_11616 = nameof(ID_11616);
		internal const string ID_11628 = nameof(ID_11628);
		internal const string ID_11635 = nameof(ID_11635);
		internal const string ID_11637 = nameof(ID_11637);
		internal const string ID_11675 = nameof(ID_11675);
	}
}
