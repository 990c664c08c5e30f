/*
 * Holds INI-style text as an ordered list of sections, each an ordered list of keys, parsed from
 * and serialized to text through the Text property. Loading a file replaces all sections, and
 * saving writes the serialized text. Lookups ignore case and return the first match; the unnamed
 * section, holding lines before any header, is matched by a null name. Comment lines survive a
 * round trip as value-less keys kept in place.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace App.Storage
{
    class IniDocument
    {
        public const char SectionOpen = '[';
        public const char SectionClose = ']';
        public const char KeyValueSeparator = '=';
        public const char CommentChar = ';';
        public List<IniSection> Sections = new List<IniSection>();
        public IniDocument() { }
        public IniDocument(string text) { this.Text = text; }
        /// <summary>
        /// The getter writes each section as an optional header, then its keys, then a blank line;
        /// comment keys come out as ';' plus their text, so comment order is kept.
        /// </summary>
        public string Text
        {
            get
            {
                StringBuilder builder = new StringBuilder();
                foreach (var section in this.Sections)
                {
                    if (section.Name != null) builder.AppendLine($"[{section.Name}]");
                    foreach (var key in section.Keys)
                    {
                        if (key.HasNoValue) builder.AppendLine($"{CommentChar}{key.Value}");
                        else builder.AppendLine($"{key.Name}={key.Value}");
                    }
                    builder.AppendLine();
                }
                return builder.ToString();
            }
            set
            {
                // The setter discards all current sections before parsing, so assigning blank or
                // whitespace text leaves the document empty.
                this.Sections.Clear();
                if (string.IsNullOrWhiteSpace(value)) return;
                using (StringReader reader = new StringReader(value))
                {
                    IniSection section = null;
                    for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
                    {
                        // Only the whole line is trimmed, so 'a = b' yields name 'a ' and value '
                        // b'.
                        line = line.Trim(); if (line.Length > 0)
                        {
                            if (line[0] == CommentChar)
                            {
                                // A comment before any header opens an unnamed section so it still
                                // has a place in the output.
                                if (section == null) this.Sections.Add(section = new IniSection());
                                section.Keys.Add(new IniKey(line.Substring(1)));
                            }
                            else if (line[0] == SectionOpen)
                            {
                                // The header name stops at the first ']'; without one, the rest of
                                // the line after '[' is used, so '[Main' gives 'Main'.
                                if (line.Contains("]")) section = new IniSection(line.Substring(1, line.IndexOf(SectionClose) - 1));
                                else section = new IniSection(line.Substring(1, line.Length - 1));
                                this.Sections.Add(section);
                            }
                            else
                            {
                                string name, text;
                                // Splits at the first '=' only, so 'a=b=c' gives name 'a' and
                                // value 'b=c'; a line without '=' becomes a key with a null value.
                                if (line.Contains("=")) { name = line.Substring(0, line.IndexOf(KeyValueSeparator)); text = line.Substring(name.Length + 1); }
                                else { name = line; text = null; }
                                if (section == null) this.Sections.Add(section = new IniSection(null));
                                section.Keys.Add(new IniKey(name, text));
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Treats the argument as a file path and loads it through LoadFile, replacing every
        /// current section; a blank path returns false.
        /// </summary>
        public bool RemoveSection(string path)
        { if (string.IsNullOrWhiteSpace(path)) return false; else return this.LoadFile(new FileInfo(path)); }
        public bool LoadFile(FileInfo fileInfo)
        {
            // A missing file returns false and leaves the sections untouched.
            if (fileInfo == null || !fileInfo.Exists) return false;
            using (StreamReader reader = new StreamReader(fileInfo.OpenRead(), Encoding.UTF8))
            { Text = reader.ReadToEnd(); }
            return true;
        }
        public bool SaveFile(string path, bool append = false)
        {
            if (string.IsNullOrWhiteSpace(path)) return false;
            this.SaveToFile(new FileInfo(path), append);
            return true;
        }

        public bool SaveToFile(FileInfo fileInfo, bool append = false)
        {
            if (fileInfo == null) return false;
            // Overwrites the file unless append is set, in which case the serialized text goes
            // after the existing content.
            using (StreamWriter writer = new StreamWriter(fileInfo.FullName, append, Encoding.UTF8))
            { writer.Write(this.Text); writer.Flush(); }
            return true;
        }

        public IniSection FindSection(string name)
        {
            foreach (var section in this.Sections)
            {
                var sectionName = section.Name;
                // A null name matches only a section whose name is null; otherwise names compare
                // ordinally ignoring case, so 'main' finds '[Main]'.
                if (!(name == null ? sectionName == null : string.Equals(sectionName, name, StringComparison.OrdinalIgnoreCase))) continue;
                return section;
            }
            return null;
        }
        public IniKey FindKey(string sectionName, string parameterName)
        {
            IniSection section = this.FindSection(sectionName);
            if (section != null) return section.FindEntry(parameterName);
            return null;
        }
        public string GetValue(string sectionName, string parameterName, string defaultValue = "")
        {
            IniKey key = this.FindKey(sectionName, parameterName);
            // The value is null for a key parsed without '=', so the default applies only when the
            // key is absent.
            if (key != null) return key.Value;
            return defaultValue;
        }
        /// <summary>
        /// Creates the section at the end of the list and the key at the end of its section when
        /// missing; a blank parameter name leaves the document unchanged.
        /// </summary>
        public void SetValue(string sectionName, string parameterName, string value)
        {
            if (string.IsNullOrWhiteSpace(parameterName)) return;
            IniSection section = this.FindSection(sectionName);
            if (section == null)
            {
                section = new IniSection(sectionName);
                this.Sections.Add(section);
            }
            IniKey key = section.FindEntry(parameterName);
            if (key == null)
            {
                key = new IniKey();
                key.Name = parameterName;
                section.Keys.Add(key);
            }

            key.Value = value;
        }
        public void DeleteSection(string sectionName)
        {
            IniSection section = this.FindSection(sectionName);
            if (section != null) this.Sections.Remove(section);
        }
        public void RemoveKey(string sectionName, string parameterName)
        {
            IniSection section = this.FindSection(sectionName);
            if (section == null) return;
            var key = section.FindEntry(parameterName);
            if (key != null) section.Keys.Remove(key);
        }
        /// <summary>
        /// With a non-null newName the section is only renamed; with null, its keys are merged into
        /// a leading unnamed section if one exists, otherwise the section itself becomes the
        /// unnamed first section.
        /// </summary>
        public void DeleteEntry(string sectionName, string newName)
        {
            IniSection section = this.FindSection(sectionName);
            if (section == null) return;
            if (newName != null)
            {
                section.Name = newName;
                return;
            }
            if (this.Sections[0].Name == null)
            {
                this.Sections[0].Keys.AddRange(section.Keys);
                this.Sections.Remove(section);
                return;
            }
            this.Sections.Remove(section);
            section.Name = null;
            this.Sections.Insert(0, section);
        }
        public void RenameKey(string sectionName, string parameterName, string newName)
        {
            IniKey key = this.FindKey(sectionName, parameterName);
            if (key != null) key.Name = newName;
        }
        internal class IniSection
        {
            public string Name;
            public List<IniKey> Keys = new List<IniKey>();
            public IniSection() { }
            public IniSection(string name) { Name = name; }
            /// <summary>
            /// Skips keys with a null name, such as comment lines, and returns the first
            /// case-insensitive match.
            /// </summary>
            public IniKey FindEntry(string name)
            { foreach (var key in this.Keys) { var keyName = key.Name; if (keyName != null && string.Equals(keyName, name, StringComparison.OrdinalIgnoreCase)) return key; } return null; }

        }
        internal class IniKey
        {
            public string Name;
            public string Value;
            /// <summary>
            /// Set only by the single-argument constructor, marking a comment line whose text is in
            /// Value and whose Name stays null.
            /// </summary>
            public bool HasNoValue;
            public IniKey(string name, string value)
            {
                this.Name = name;
                this.Value = value;
                this.HasNoValue = false;
            }

            public IniKey(string value)
            {
                this.Value = value;
                this.HasNoValue = true;
            }

            public IniKey() { }
        }

    }
}
