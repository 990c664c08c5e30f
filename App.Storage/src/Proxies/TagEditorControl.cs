using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using NorneZo.Data;
using NorneZo.Properties;

namespace App.Storage
{
	internal static class ComboValueBuilder
	{
		internal static string Build(object value, TagDataDisplayFormat format) { return value as string ?? TagValueConverter.FormatTagValue(value, format); }
	}
}
