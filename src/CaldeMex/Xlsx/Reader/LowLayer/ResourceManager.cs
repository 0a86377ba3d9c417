/*
 * Reads an OPC relationships part into a map from relationship Id to a target path rooted at
 * "/xl/", looked up through the string indexer. Constructors either open a named part of a
 * package, parse a given stream, or start empty. Init does the parsing and catches any exception,
 * leaving the map empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Xml;
using CaldeMex.Xlsx.Reader.Utilities;

namespace CaldeMex.Xlsx.Reader.LowLayer
{
    internal class ResourceManager
    {
        public ResourceManager()
        {
            this.InternalDictionary = new Dictionary<string, string>();
        }

        public ResourceManager(Package package,string partName)
        {
            try
            {
                using (Stream stream = package.GetPart(new Uri(partName, UriKind.Relative)).GetStream())
                {
                    this.Init(stream);
                }
            }catch(Exception)
            {

            }
            
        }

        public ResourceManager(Stream inputStream)
        {
            this.Init(inputStream);
        }

        protected void Init(Stream inputStream)
        {
            try
            {
                this.InternalDictionary = new Dictionary<string, string>();
                XmlDocument document = new XmlDocument();
                document.XmlResolver = null;
                document.Load(inputStream);

                // Each Relationship's Target gets "/xl/" prepended, e.g. Id "rId1" with Target
                // "worksheets/sheet1.xml" maps to "/xl/worksheets/sheet1.xml". A duplicate Id or
                // missing attribute throws, keeping the empty dictionary from above.
                this.InternalDictionary = document.SelectNodes("/rl:Relationships/rl:Relationship", Helper.GetNamespaceManager(document)).Cast<XmlNode>().ToDictionary((n => n.Attributes["Id"].Value), (n => "/xl/" + n.Attributes["Target"].Value));
            }
            catch(Exception)
            {

            }
            
        }

        internal Dictionary<string, string> InternalDictionary { get; set; }

        public string this[string id]
        {
            // An Id absent from the map throws KeyNotFoundException.
            get { return this.InternalDictionary[id]; }
        }
    }
}
