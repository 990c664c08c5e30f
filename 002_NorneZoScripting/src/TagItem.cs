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
        public int TagId { get; private set; }

        /// <summary>
        /// コントローラ名
        /// </summary>
        public string Device { get; private set; }

        /// <summary>
        /// アドレス
        /// </summary>
        public string Address { get; private set; }

        /// <summary>
        /// データ型 1：ビット、2：ワード(16bit)、3："ダブルワード(32bit)"、4：単精度浮動小数点数(32bit)
        /// </summary>
        public int DataType { get; private set; }

        /// <summary>
        /// 取得データ数
        /// </summary>
        public int Count { get; private set; }

        /// <summary>
        /// タグ名
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// 備考
        /// </summary>
        public string Comment { get; private set; }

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
