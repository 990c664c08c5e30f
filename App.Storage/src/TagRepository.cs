/*
 * Holds a bindable list of PLC tag definitions alongside a project configuration, and offers id
 * lookup, validation and conversion to SDK tag objects. Lookups by id read two dictionaries that
 * only BuildIndex fills, so it must run before FindTag or GetIndex, and again after the list
 * changes. Tag contents, link settings and access settings are checked by three separate methods,
 * each stopping at the first problem with a formatted message. A watch TagTable is opened by name
 * through Subscribe and released through Unsubscribe.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using SwPlcComSdk;
using NorneZo;
using NorneZo.Data;

namespace App.Storage
{
    internal class TagRepository
    {
        private BindingList<TagData> tagList;

        /// <summary>
        /// Tag id to tag, filled by BuildIndex from the current list.
        /// </summary>
        private Dictionary<int, TagData> tagIdMap;

        /// <summary>
        /// Tag id to position in tagList, filled together with tagIdMap so both hold the same keys.
        /// </summary>
        private Dictionary<int, int> tagIndexMap;

        private ProjectConfig config;

        private TagTable watch;


        public BindingList<TagData> Tags
        {
            get
            {
                return this.tagList;
            }
        }

        public ProjectConfig Context
        {
            get
            {
                return this.config;
            }
        }


        public TagTable Watch
        {
            get
            {
                return this.watch;
            }
        }


        public int TagCount
        {
            get
            {
                return this.config.Settings.Length;
            }
        }


        /// <summary>
        /// The config is copied, but the tags are read from the passed-in config's Tags.
        /// </summary>
        public TagRepository(ProjectConfig config)
        {
            var tags = new BindingList<TagData>();
            this.config = new ProjectConfig(config);
            // The lambda below adds to this same BindingList, so the tags land in tagList.
            this.tagList = tags;
            config.Tags.ForEach(x => tags.Add(x.TagData));
        }


        public TagRepository(List<TagData> tagList)
        {
            config = new ProjectConfig();
            // BindingList wraps the given list rather than copying it, so edits made through Tags
            // reach the caller's list.
            this.tagList = new BindingList<TagData>(tagList);
        }

        /// <summary>
        /// Reads a tag list file through ProjectConfig. A problem is reported through error, and
        /// the tags read before it are still returned; a missing file gives an empty list.
        /// </summary>
        public static List<TagData> ReadTags(string path, ref string error)
        {
            var config = new ProjectConfig();
            // Cleared first so a load that succeeds leaves error empty.
            error = string.Empty;

            try
            {
                config.LoadFile(path);
            }
            catch (Exception e)
            {
                error = e.Message;
            }

            return config.Tags.Select(x => x.TagData).ToList();
        }

        public TagData FindTag(int id)
        {
            // Checks tagIndexMap but reads tagIdMap; BuildIndex fills both from the same loop, so
            // a key in one is in the other.
            if (this.tagIndexMap.ContainsKey(id) == true)
            {
                return this.tagIdMap[id];
            }

            return null;
        }


        public int GetIndex(int id)
        {
            if (this.tagIndexMap.ContainsKey(id) == false)
            {
                // An unknown id gives 0, the same value as the first tag's position.
                return 0;
            }

            return this.tagIndexMap[id];
        }


        public void BuildIndex()
        {
            this.tagIdMap = new Dictionary<int, TagData>(this.tagList.Count);
            this.tagIndexMap = new Dictionary<int, int>(this.tagList.Count);

            for (var i = 0; i < this.tagList.Count; ++i)
            {
                // Dictionary.Add throws on a repeated id; Validate reports duplicates as a message
                // instead.
                this.tagIndexMap.Add(this.tagList[i].TagId, i);
                this.tagIdMap.Add(this.tagList[i].TagId, this.tagList[i]);
            }
        }


        public bool Validate(out string errorMessage)
        {
            errorMessage = String.Empty;

            // Collects ids already met to detect duplicates; for ids 3, 5, 3 the third tag fails
            // with OverlapTagId formatted with 3.
            var seenTags = new Dictionary<int, TagData>(this.tagList.Count);

            for (var i = 0; i < this.tagList.Count; ++i)
            {
                var tagData = this.tagList[i];

                // Id 0 passes; only negative ids fail. Checks run in this order per tag, so a tag
                // with a negative id and no name reports only the id.
                if (tagData.TagId < 0)
                {
                    errorMessage = string.Format(GlobalString.NotFoundTagId, tagData.TagId);
                    return false;
                }

                if (seenTags.ContainsKey(tagData.TagId) == true)
                {
                    errorMessage = string.Format(GlobalString.OverlapTagId, tagData.TagId);
                    return false;
                }

                seenTags.Add(tagData.TagId, tagData);

                if (string.IsNullOrWhiteSpace(tagData.TagName) == true)
                {
                    errorMessage = string.Format(GlobalString.NotFoundTagName, tagData.TagId);
                    return false;
                }

                if (string.IsNullOrWhiteSpace(tagData.Address) == true)
                {
                    errorMessage = string.Format(GlobalString.NotFoundTagAddress, tagData.TagId);
                    return false;
                }

                // Each tag needs at least one element; 0 or negative counts fail.
                if (tagData.NumberOfArray < 1)
                {
                    errorMessage = string.Format(GlobalString.InvalidTagDataSize, tagData.TagId);
                    return false;
                }
            }

            return true;
        }

	    public bool ValidateContext(out string errorMessage)
        {
            errorMessage = String.Empty;

            // The library name is checked before the device name, so when both are blank only
            // NotFoundLink is reported.
            if (String.IsNullOrWhiteSpace(this.config.Settings.LibName) == true)
            {
                errorMessage = GlobalString.NotFoundLink;
                return false;
            }

            if (String.IsNullOrWhiteSpace(this.config.Settings.DeviceName) == true)
            {
                errorMessage = GlobalString.NotFoundStation;
                return false;
            }

            return true;
        }


	    public bool ValidateAccess(out string errorMessage)
        {
            errorMessage = String.Empty;

            // Parameter, address and port are checked in that order, and the first blank one
            // decides the message.
            if (String.IsNullOrWhiteSpace(this.config.Settings.Parameter) == true)
            {
                errorMessage = GlobalString.NotFoundChannel;
                return false;
            }

            if (String.IsNullOrWhiteSpace(this.config.Settings.Address) == true)
            {
                errorMessage = GlobalString.NotFoundHost;
                return false;
            }

            if (String.IsNullOrWhiteSpace(this.config.Settings.Port) == true)
            {
                errorMessage = GlobalString.NotFoundPort;
                return false;
            }

            return true;
        }


	    public List<SwPlcTag> ToPlcTags()
        {
            var plcTags = new List<SwPlcTag>();

            foreach(var tagData in this.tagList)
            {
                // One SwPlcTag per tag in list order; the bit number comes from ParseBitNumber and
                // the stored data type is cast to the SDK enum.
                plcTags.Add(new SwPlcTag(tagData.TagId, tagData.Device, tagData.ParseBitNumber(), (SwPlcDataType)tagData.DataType, tagData.NumberOfArray, tagData.IsMonitor, tagData.IsNotify));
            }

            return plcTags;
        }



        public void Subscribe(string name)
        {
            // Closes any earlier table first, so only one watch is open at a time.
            Unsubscribe();

            this.watch = new TagTable();

            this.watch.Open(name);
        }


        public void Unsubscribe()
        {
            if (this.watch != null)
            {
                this.watch.Close();
                // Cleared after closing so a second Unsubscribe does nothing and Watch reads null.
                this.watch = null;
            }
        }
    }
}
