namespace App.Storage
{
    /// <summary>
    /// Reads or writes an object from/to an XmlReader/XmlWriter or BinaryReader/BinaryWriter.
    /// </summary>
    internal interface ConfigObject
    {
        void ReadFrom(object source);

        void WriteTo(object target);
    }
}
