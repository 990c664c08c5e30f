namespace App.Storage
{
    /// <summary>
    /// What a limit found: 0 nothing against the licence; 1 to 3 each a kind of breach that
    /// OperationResult.FromSource turns into a failed result.
    /// </summary>
    internal enum CandidateSet
    {
        None = 0,
    }
}
