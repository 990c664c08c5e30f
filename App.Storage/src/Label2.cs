/*
 * Wraps one mutable string, set by the constructor and read or replaced through Text.
 */
namespace App.Storage {
	internal class Label2 {
		public string Text { get { return text; } set { text = value; } }
        private string text;
        //ｺﾝｽﾄﾗｸﾀ
        public Label2(string str) {
            text = str;
        }
	}
}
