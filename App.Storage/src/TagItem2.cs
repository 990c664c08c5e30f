/*
 * Wraps one TagData and converts it to and from the child elements of a Tag XML element. The
 * parameterless constructor fills a new TagData with defaults, ReadXml overwrites only the fields
 * whose elements are present, and WriteXml appends all ten fields. ProjectConfig creates one
 * instance per Tag element when loading and calls WriteXml for each when saving. Enums and flags
 * are stored as integers, so each field survives a write followed by a read.
 */
using NorneZo.Data;
using NorneZo.Scripting.Data;
using NorneZo.Scripting.ExtensionMethod;
using System.Xml.Linq;

namespace App.Storage
{
    /// <summary>
    /// タグのシリアライズを担うクラス
    /// </summary>
    internal class TagItem2
    {
        public const string IdElement = "Id";
        public const string DataNumericalElement = "DataNumerical";
        public const string DeviceNameElement = "DeviceName";
        public const string AddressElement = "Address";
        public const string DataTypeElement = "DataType";
        public const string CountElement = "Count";
        public const string MonitorElement = "Monitor";
        public const string NotifyElement = "Notify";
        public const string NameElement = "Name";
        public const string CommentElement = "Comment";

        /// <summary>
        /// タグデータ
        /// </summary>
        public TagData TagData
        {
            get;
            set;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TagItem2()
        {
            // 初期化
            TagData = new TagData();
            // These defaults are what a loaded tag keeps for any element missing from its XML; for
            // example, a Tag without Count ends up with NumberOfArray 1.
            TagData.TagId = 0;
            TagData.Device = string.Empty;
            TagData.Address = string.Empty;
            TagData.DataType = TagDataType.Default;
            TagData.NumberOfArray = 1;
            TagData.IsMonitor = false;
            TagData.IsNotify = false;
            TagData.TagName = string.Empty;
            TagData.Comment = string.Empty;
            TagData.DisplayFormat = TagDataDisplayFormat.Decimal;
        }

        /// <summary>
        /// TagDataから新規インスタンスを作る
        /// </summary>
        /// <param name="tagData">TagData</param>
        public TagItem2(TagData tagData)
        {
            // The given instance is stored by reference, not copied, so edits through this
            // TagItem2 show in the caller's TagData; Clone gives an independent copy.
            TagData = tagData;
        }

        /// <summary>
        /// 複製を作成する
        /// </summary>
        /// <returns>this の複製</returns>
        public TagItem2 Clone()
        {
            // The default TagData made by the constructor is replaced at once by a clone of this
            // instance's TagData.
            var clone = new TagItem2();
            clone.TagData = this.TagData.Clone();
            return clone;
        }

        /// <summary>
        /// 読み込み
        /// </summary>
        /// <param name="element"></param>
        public void ReadXml(XElement element)
        {
            {
                var x = element.Element(XmlName.DataNumerical);
                if (x != null)
                {
                    // When HasStringValue is false for the text, the id becomes 0 instead of being
                    // passed to ToInt.
                    TagData.TagId = x.Value.HasStringValue() ? x.Value.ToInt() : 0;
                }
            }

            {
                // Written as an integer by WriteXml and cast back here, the same way as DataType
                // below.
                var x = element.Element(XmlName.DisplayFormat);
                if (x != null)
                {
                    TagData.DisplayFormat = (TagDataDisplayFormat)x.Value.ToInt();
                }
            }

            {
                var x = element.Element(XmlName.DeviceName);
                if (x != null)
                {
                    // x.Value is already a string, so ToString returns it unchanged.
                    TagData.Device = x.Value.ToString();
                }
            }

            {
                var x = element.Element(XmlName.Address);
                if (x != null)
                {
                    TagData.Address = x.Value.ToString();
                }
            }

            {
                var x = element.Element(XmlName.DataType);
                if (x != null)
                {
                    TagData.DataType = (TagDataType)x.Value.ToInt();
                }
            }

            {
                var x = element.Element(XmlName.Count);
                if (x != null)
                {
                    // Example: <Count>4</Count> sets NumberOfArray to 4, replacing the default of
                    // 1.
                    TagData.NumberOfArray = x.Value.ToInt();
                }
            }

            {
                var x = element.Element(XmlName.Monitor);
                if (x != null)
                {
                    // Any nonzero integer counts as true, so 1 or 2 give true and 0 gives false;
                    // WriteXml only ever writes 1 or 0.
                    TagData.IsMonitor = x.Value.ToInt() == 0 ? false : true;
                }
            }

            {
                var x = element.Element(XmlName.Notify);
                if (x != null)
                {
                    TagData.IsNotify = x.Value.ToInt() == 0 ? false : true;
                }
            }

            {
                var x = element.Element(XmlName.Name);
                if (x != null)
                {
                    TagData.TagName = x.Value.ToString();
                }
            }

            {
                var x = element.Element(XmlName.Comment);
                if (x != null)
                {
                    TagData.Comment = x.Value.ToString();
                }
            }
        }

        /// <summary>
        /// 書き込み
        /// </summary>
        /// <param name="element"></param>
        public void WriteXml(XElement element)
        {
            // All fields are appended in one call, in the order ReadXml reads them, though ReadXml
            // looks each one up by name, so the order does not matter on reading.
            element.Add(
                new XElement(XmlName.DataNumerical, TagData.TagId),
                new XElement(XmlName.DisplayFormat, (int)TagData.DisplayFormat),
                new XElement(XmlName.DeviceName, TagData.Device),
                new XElement(XmlName.Address, TagData.Address),
                new XElement(XmlName.DataType, (int)TagData.DataType),
                new XElement(XmlName.Count, TagData.NumberOfArray),
                new XElement(XmlName.Monitor, TagData.IsMonitor ? 1 : 0),
                new XElement(XmlName.Notify, TagData.IsNotify ? 1 : 0),
                new XElement(XmlName.Name, TagData.TagName),
                new XElement(XmlName.Comment, TagData.Comment));
        }
    }
}
