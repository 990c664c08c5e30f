using System.IO;
namespace App.Storage {
	/// <summary>
	/// 文字列変換共通メソッド.
	/// </summary>
	internal sealed class TextCodec2 {
		/// <summary>
		/// 文字列の暗号化.
		/// </summary>
		/// <param name="str">[I/ ]対象文字列.</param>
		/// <param name="code">[I/ ]キー.</param>
		/// <returns>暗号文.</returns>
		public static string Translate(string str, int code) {
			// Every character is XORed with the same value. Calling this twice with the same code
			// therefore returns the original text.
			return TextCodec2.Decoder.Instance.Decode(str, code);
		}

		/// <summary>
		/// キー文字列を生成.
		/// </summary>
		/// <returns>キー文字列.</returns>
		public static string LoadText() {
			// The literal is not the resource name. Each character is XORed with one constant
			// computed by the expression below.
			char[] cs = "@_4_3_Pozh[sh".ToCharArray();
			for(int i = cs.Length; --i >= 0;) {
				cs[i] = (char)(cs[i] ^ ((((0x10000 ^ 0x4FAF + 0x0A - 1) >> 1) ^ 0x6A + (0x41A9 / 0x65) + 1) >> 4) - 1);
			}
			return new string(cs);
		}

		public TextCodec2() {
		}

		/// <summary>
		/// デリゲート
		/// </summary>
		private delegate string ResourceProvider();

		/// <summary>
		/// リソースから読み込むデータのクラス.
		/// </summary>
		internal sealed class Decoder {
			/// <summary>
			/// デリゲート.
			/// </summary>
			private static readonly TextCodec2.ResourceProvider loadText = new TextCodec2.ResourceProvider(TextCodec2.LoadText);
			/// <summary>
			/// 文字列変換用テーブル
			/// </summary>
			public static readonly TextCodec2.Decoder Instance = new Decoder();
			/// <summary>
			/// リソースから読み込んだ文字列の変換データ.
			/// </summary>
			private byte[] table;
			/// <summary>
			/// コンストラクタ.
			/// </summary>
			private Decoder() {
                Stream mrs = typeof(TextCodec2).Assembly.GetManifestResourceStream(TextCodec2.Decoder.loadText());
				if(mrs != null) {
					// Here + binds tighter than <<, so the size is (9 + 1) << 4 = 160 bytes. The
					// table is only allocated when the resource stream was found.
					table = new byte[(byte)9 + 1 << 4];
					mrs.Read(table, 0, table.Length);
				}
			}
			/// <summary>
			/// 文字列変換用.
			/// </summary>
			/// <param name="str">[I/ ]文字列.</param>
			/// <param name="code">[I/ ]キー.</param>
			/// <returns>暗号文.</returns>
			public string Decode(string str, int code) {
				// A null str throws NullReferenceException here.
				char[] chars = str.ToCharArray();
				for(int i = str.Length; --i >= 0;) {
					// The key is the table byte OR'd with code, and the result is cut to 16 bits.
					// For example, table byte 0x02 with code 0x41 gives 0x43.
					chars[i] = (char)(chars[i] ^ (table[code & 0xFF] | code));
				}
				return new string(chars);
			}
		}
	}
}
