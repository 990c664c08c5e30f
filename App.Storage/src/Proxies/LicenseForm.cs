using System.Drawing;
using System.Windows.Forms;

namespace App.Storage
{
	internal static class bft { internal static string qom(LicenseForm form) { return form.ComputeHash(string.Concat(form.GetSystemDriveValue(), form.GetJoinedValues(), form.GetFirstValueOne(), form.GetFirstValueTwo(), form.GetFirstValueThree())); } }
	internal static class bgx { internal static string qqu(LicenseForm form, string machineId) { return form.ComputeHash(machineId); } }
	internal static class bgz { internal static string qqy() { return Messages.WrongLicenseKey; } }
	internal static class bhb { internal static Color qrc() { return SystemColors.Window; } }
	internal static class bfr { internal static void qoi(Form form, bool value) { form.ShowIcon = value; } }
}
