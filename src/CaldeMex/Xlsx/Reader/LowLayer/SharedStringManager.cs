using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Packaging;
using System.IO;
using System.Xml;

namespace CaldeMex.Xlsx.Reader.LowLayer
{
    /// <summary>
    /// Holds the workbook's shared text list in file order, so a text cell's stored number is its
    /// position in this list.
    /// </summary>
    public class SharedStringManager
    {

        private XmlDocument _xmlDoc;
        private List<string> _stringTable;

        /// <summary>
        /// Creates an empty shared string table.
        /// </summary>
        public SharedStringManager()
        {
            // Starts with an empty list so lookups and AddString work before anything is loaded.
            this._stringTable = new List<string>();
        }
        /// <summary>
        /// Constructor to load SharedStringTable from an excel package
        /// </summary>
        /// <param name="package"></param>
        /// <param name="partName"></param>
        public SharedStringManager(Package package, string partName) : this()
        {
            // Any failure, including a workbook with no shared strings part, leaves the table
            // empty rather than throwing, so workbooks without text still read.
            try
            {
                using (Stream partStream = package.GetPart(new System.Uri(partName, System.UriKind.Relative)).GetStream())
                {
                    this.Init(partStream);
                }
            }
            catch (Exception)
            { }
        }
        public SharedStringManager(Stream inputStream)
        {
            this.Init(inputStream);
        }
        /// <summary>
        /// Parse or load errors are swallowed; the list is reset first, so a failed load leaves an
        /// empty table instead of a stale one.
        /// </summary>
        protected void Init(Stream inputStream)
        {
            try
            {
                this._stringTable = new List<string>();
                // Load the SharedStringTable part into an XmlDocument.
                XmlDocument fileDoc = new XmlDocument();
                fileDoc.Load(inputStream);
                this._xmlDoc = fileDoc;
                // Matching on local-name ignores the namespace prefix; each entry gives one string,
                // its own text or its runs' text joined, so indexes follow the file.
                var strNodes = fileDoc.SelectNodes("//*[local-name()='si']", Utilities.Helper.GetNamespaceManager(fileDoc)).Cast<XmlNode>();
                this._stringTable = strNodes.Select(q => string.Concat(q.SelectNodes("*[local-name()='t'] | *[local-name()='r']/*[local-name()='t']").Cast<XmlNode>().Select(t => t.InnerText))).ToList();

            }
            catch (Exception)
            { }

        } 
        internal XmlDocument GetDocument()
        {
            return this._xmlDoc;
        }

        internal void SetDocument(XmlDocument value)
        {
            this._xmlDoc = value;
        }

        internal List<string> GetStrings()
        {
            return this._stringTable;
        }

        internal void SetStrings(List<string> value)
        {
            this._stringTable = value;
        }

        /// <summary>
        /// Array indexer for the SharedStringTable class
        /// </summary>
        /// <param name="iIndex">An <see cref="Int32"/> which will be 
        /// used as the zero based array index</param>
        public string this[int iIndex]
        {
            get
            {
                return this.GetStrings()[iIndex];
            }
            set
            {
                this.GetStrings()[iIndex] = value;
            }
        }

        /// <summary>
        /// Add the specified string to the shared string table
        /// </summary>
        /// <param name="value">String to add</param>
        /// <returns>Index in the table</returns>
        public int AddString(string value)
        {
            // Returns the first existing index for a duplicate, so equal strings share one entry;
            // the Contains check is a linear scan, making bulk adds quadratic.
            if (this.GetStrings().Contains(value))
                return GetStrings().IndexOf(value);
            this.GetStrings().Add(value);
            return this.GetStrings().Count - 1;
        }
    }
}
