namespace App.Storage
{
    internal sealed class ValueSetupAction : QueryActionBase
    {
        public ValueSetupAction(PropertyList e) : base(e)
        {
        }

        public override void Execute()
        {
            // The column order here sets the key order in each row.
            string[] e = new string[] { "", "", "", "", "", "", "" };
            Host.AddPair("", RunQuery(e, ""));
        }
    }
}
