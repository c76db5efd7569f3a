using System;
using System.Collections.Generic;

namespace IniParser
{
    /// <summary>
    /// Contains all information relative to a section on an ini file.
    /// </summary>
    public class SectionData : ICloneable
    {
        /// <summary>
        /// Field that holds the comments for this section.
        /// </summary>
        private List<string> _comments;

        /// <summary>
        /// Field that holds the section name.
        /// </summary>
        private string _sectionName;


        /// <summary>
        /// Replaced wholesale by the Keys setter.
        /// </summary>
        private KeyDataCollection _keyDataCollection;



        /// <summary>
        /// CTOR
        /// </summary>
        /// <param name="sectionName">Section name. Should be unique
        /// for a given Settings instance.</param>
        public SectionData(string sectionName)
        {
            this._comments = new List<string>();
            this._keyDataCollection = new KeyDataCollection();

            // Goes through the setter, so an empty name leaves SectionName null.
            this.SectionName = sectionName;
        }

        /// <summary>
        /// Explicit copy CTOR
        /// </summary>
        /// <param name="ori"></param>
        public SectionData(SectionData ori)
        {
            // Builds a new comment list and key collection, so editing the copy leaves the source
            // lists alone. The name is copied directly, bypassing the empty check.
            _comments = new List<string>(ori._comments);
            _keyDataCollection = new KeyDataCollection(ori._keyDataCollection);
            _sectionName = ori._sectionName;

        }

        /// <summary>
        /// Gets the section name
        /// </summary>
        public string SectionName
        {
            get
            { return _sectionName; }

            set
            { 
              // Empty names are ignored and the previous name is kept; null is accepted.
              if(value != String.Empty) {
                this._sectionName = value; 
              }
            }
        }

        /// <summary>
        /// Gets or sets a list of strings that represents the comments submitted for this section.
        /// </summary>
        public List<string> Comments
        {
            get { return _comments; }
            // The setter copies the list, but the getter hands out the live list. A null value
            // throws.
            set { _comments = new List<string>(value); }
        }

        /// <summary>
        /// Gets or sets the  <see cref="KeyDataCollection"/> instance that represents the keys for
        /// this section.
        /// </summary>
        public KeyDataCollection Keys
        {
            get { return _keyDataCollection; }
            // Stores the given instance itself, not a copy, unlike Comments.
            set { _keyDataCollection = value; }
        }


        /// <summary>
        /// Clones this object 
        /// </summary>
        /// <returns>The copied instance</returns>
        public object Clone()
        {
            return new SectionData(this);
        }
    }
}
