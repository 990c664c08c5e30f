using System;

namespace NorneZo.Scripting
{
    /// <summary>
    /// PLCデータのクラス
    /// </summary>
    public class PlcData : MarshalByRefObject
    {
        // タグID
        public int TagId { get; set; }

        // 値
        public object Value { get; set; }
    }
}
