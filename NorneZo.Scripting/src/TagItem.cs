using System;
using System.Security.Permissions;

namespace NorneZo.Scripting
{
    /// <summary>
    /// タグデータ共通クラス
    /// <para>データベースに登録されているPLCデバイスタグ情報</para>
    /// </summary>
    public class TagItem : MarshalByRefObject
    {
        /// <summary>
        /// PLCデバイスタグID
        /// </summary>
        public int TagId { get; internal set; }

        /// <summary>
        /// コントローラ名
        /// </summary>
        public string Device { get; internal set; }

        /// <summary>
        /// アドレス
        /// </summary>
        public string Address { get; internal set; }

        /// <summary>
        /// データ型 1：ビット、2：ワード(16bit)、3："ダブルワード(32bit)"、4：単精度浮動小数点数(32bit)
        /// </summary>
        public int DataType { get; internal set; }

        /// <summary>
        /// 取得データ数
        /// </summary>
        public int Count { get; internal set; }

        /// <summary>
        /// タグ名
        /// </summary>
        public string Name { get; internal set; }

        /// <summary>
        /// 備考
        /// </summary>
        public string Comment { get; internal set; }

        /// <summary>
        /// A null lease means proxies held in other domains never time out. The object stays until
        /// its domain unloads.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.Infrastructure)]
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
