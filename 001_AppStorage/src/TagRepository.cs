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

        private Dictionary<int, TagData> tagIdMap;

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


        /// <summary>
        /// Comes from the device settings, not from how many entries Tags holds, so the two can
        /// differ.
        /// </summary>
        public int TagCount
        {
            get
            {
                return this.config.Device.TagCount;
            }
        }


        /// <summary>
        /// The config is copied, but the tags are read from the passed-in config's TagItems.
        /// </summary>
        public TagRepository(ProjectConfig config)
        {
            var tags = new BindingList<TagData>();
            this.config = new ProjectConfig(config);
            this.tagList = tags;
            config.TagItems.ForEach(x => tags.Add(x.Tag));
        }


        /// <summary>
        /// BindingList wraps the given list, so edits made through Tags reach the caller's list.
        /// </summary>
        public TagRepository(List<TagData> tagList)
        {
            config = new ProjectConfig();
            this.tagList = new BindingList<TagData>(tagList);
        }

        public TagData FindTag(int id)
        {
            if (this.tagIndexMap.ContainsKey(id) == true)
            {
                return this.tagIdMap[id];
            }

            return null;
        }


        /// <summary>
        /// An id that is not indexed also gives 0, the same as the first tag's position.
        /// </summary>
        public int GetIndex(int id)
        {
            if (this.tagIndexMap.ContainsKey(id) == false)
            {
                return 0;
            }

            return this.tagIndexMap[id];
        }


        /// <summary>
        /// Dictionary.Add throws on a repeated id, so run Validate first, which rejects duplicates.
        /// FindTag and GetIndex need this to have run at least once.
        /// </summary>
        public void BuildIndex()
        {
            this.tagIdMap = new Dictionary<int, TagData>(this.tagList.Count);
            this.tagIndexMap = new Dictionary<int, int>(this.tagList.Count);

            for (var i = 0; i < this.tagList.Count; ++i)
            {
                this.tagIndexMap.Add(this.tagList[i].Id, i);
                this.tagIdMap.Add(this.tagList[i].Id, this.tagList[i]);
            }
        }


        /// <summary>
        /// Stops at the first bad tag, and the message names its id. Id 0 is accepted; only
        /// negative ids fail.
        /// </summary>
        public bool Validate(out string errorMessage)
        {
            errorMessage = String.Empty;

            var tagIdMap = new Dictionary<int, TagData>(this.tagList.Count);

            for (var i = 0; i < this.tagList.Count; ++i)
            {
                var tagData = this.tagList[i];

                if (tagData.Id < 0)
                {
                    errorMessage = string.Format(GlobalString.NotFoundTagId, tagData.Id);
                    return false;
                }

                if (tagIdMap.ContainsKey(tagData.Id) == true)
                {
                    errorMessage = string.Format(GlobalString.OverlapTagId, tagData.Id);
                    return false;
                }

                // The id is recorded before the name check, so a later tag with the same id is
                // reported as a duplicate.
                tagIdMap.Add(tagData.Id, tagData);

                if (string.IsNullOrWhiteSpace(tagData.Name) == true)
                {
                    errorMessage = string.Format(GlobalString.NotFoundTagName, tagData.Id);
                    return false;
                }

                if (string.IsNullOrWhiteSpace(tagData.Address) == true)
                {
                    errorMessage = string.Format(GlobalString.NotFoundTagAddress, tagData.Id);
                    return false;
                }

                if (tagData.DataSize < 1)
                {
                    errorMessage = string.Format(GlobalString.InvalidTagDataSize, tagData.Id);
                    return false;
                }
            }

            return true;
        }

	    /// <summary>
	    /// Whitespace-only values count as missing; the first missing field is the one reported.
	    /// </summary>
	    public bool ValidateContext(out string errorMessage)
        {
            errorMessage = String.Empty;

            if (String.IsNullOrWhiteSpace(this.config.Device.Link) == true)
            {
                errorMessage = GlobalString.NotFoundLink;
                return false;
            }

            if (String.IsNullOrWhiteSpace(this.config.Device.Station) == true)
            {
                errorMessage = GlobalString.NotFoundStation;
                return false;
            }

            return true;
        }


	    public bool ValidateAccess(out string errorMessage)
        {
            errorMessage = String.Empty;

            if (String.IsNullOrWhiteSpace(this.config.Device.Channel) == true)
            {
                errorMessage = GlobalString.NotFoundChannel;
                return false;
            }

            if (String.IsNullOrWhiteSpace(this.config.Device.Host) == true)
            {
                errorMessage = GlobalString.NotFoundHost;
                return false;
            }

            if (String.IsNullOrWhiteSpace(this.config.Device.Port) == true)
            {
                errorMessage = GlobalString.NotFoundPort;
                return false;
            }

            return true;
        }


	    public List<SwPlcTag> ToPlcTags()
        {
            var tagList = new List<SwPlcTag>();

            foreach(var tagData in this.tagList)
            {
                // The cast assumes DataType holds a value of SwPlcDataType. Output keeps the order
                // of Tags.
                tagList.Add(new SwPlcTag(tagData.Id, tagData.Name, tagData.Description, (SwPlcDataType)tagData.DataType, tagData.DataSize, tagData.String, tagData.BitSize));
            }

            return tagList;
        }



        /// <summary>
        /// Any table already open is closed first, so at most one watch table is open at a time.
        /// </summary>
        public void Subscribe(string name)
        {
            Unsubscribe();

            this.watch = new TagTable();

            this.watch.AssignFileName(name);
        }


        /// <summary>
        /// Calling this when nothing is open does nothing.
        /// </summary>
        public void Unsubscribe()
        {
            if (this.watch != null)
            {
                this.watch.Close();
                this.watch = null;
            }
        }
    }
}
