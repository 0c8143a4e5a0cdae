/*
 * Keeps a name-keyed set of configuration items and moves their values to and from one XML
 * document. Each item registers itself through RegisterItem when it is constructed, so names must
 * be unique within a node. StreamSettings writes a root element holding one child per item, each
 * carrying the serializer's text for the item's value inside a CDATA section; LoadSettings reads
 * such children back, matching them to registered items by element name. Both mark an item saved
 * once its value has been written or applied, which is what NeedsSaving checks, and both return
 * only the first failure while carrying on with the remaining items.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Soldetix.Builder.Serialization;
using CyroRo.Apps;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Core.Extensions;

namespace Soldetix.Builder.Framework.Config
{
    public abstract class ConfigurationNodeBase
    {
        /// <summary>
        /// Turns each item's value into the text stored in its element and back; the constructor
        /// requires it to be non-null.
        /// </summary>
        readonly IQsSerializer serializer;
        /// <summary>
        /// Items by name; names double as XML element names, and lookups use the default
        /// case-sensitive string comparison.
        /// </summary>
        readonly Dictionary<string, ConfigurationItemBase> items;
        /// <summary>
        /// Static, so one settings object is shared by every node instance; a property set on it by
        /// one caller stays set for all.
        /// </summary>
        protected static readonly XmlReaderSettings xmlReaderSettings = new XmlReaderSettings
        {
            IgnoreComments = true,
            IgnoreProcessingInstructions = true,
            IgnoreWhitespace = true
        };
        protected static readonly XmlWriterSettings xmlWriterSettings = new XmlWriterSettings()
        {
            Indent = true, // pretty xml format
            Encoding = System.Text.Encoding.UTF8
        };
        private readonly string RootNodeName = "qtt-settings";

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationNodeBase" /> class.
        /// </summary>
        /// <param name="serializer">The XML object serializer.</param>
        protected ConfigurationNodeBase(IQsSerializer serializer)
        {
            if (serializer == null)
                throw CheckPoint.ParameterIsNull(nameof(serializer));

            this.serializer = serializer;
            this.items = new Dictionary<string, ConfigurationItemBase>();
        }

        protected Exception StreamSettings(XmlWriter xmlWritter)
        {
            Exception firstFound = null;

            xmlWritter.WriteStartDocument(true);
            xmlWritter.WriteStartElement(RootNodeName);

            // An item whose serialization throws still gets its element, closed empty below, and
            // stays unsaved, so NeedsSaving keeps reporting it.
            foreach (ConfigurationItemBase item in items.Values)
            {
                xmlWritter.WriteStartElement(item.Name);

                try
                {
                    string xml = serializer.Serialize(item.ObjValue);
                    xmlWritter.WriteCData(xml);
                    item.MarkSaved();
                }
                catch (Exception ex)
                {
                    if (firstFound == null)
                        firstFound = ExceptionFactory.ConfigSerialize_Save(ex, item.Name);
                }

                xmlWritter.WriteEndElement();
            }

            return firstFound;
        }

        /// <summary>
        /// Determines whether there are some settings needs saving.
        /// </summary>
        /// <returns>true if there are some settings needs saving</returns>
        public bool NeedsSaving()
        {
            // A node whose items were just built reports true, because every item starts with its
            // own needs-saving flag set until MarkSaved runs.
            foreach (ConfigurationItemBase item in items.Values)
                if (item.NeedsSaving)
                    return true;
            return false;
        }

        protected Exception LoadSettings(XmlReader xmlReader)
        {
            Exception firstFound = null;

            // ReadString moves the reader past each element's content, so every pass advances; the
            // loop ends when Read reports the end of input.
            while (this.GetNextElement(xmlReader))
            {
                // The root element is met here too; since it holds child elements, ReadString
                // returns only the text before the first child, and the name is ignored unless an
                // item shares it.
                string configurationItemName = xmlReader.Name;

                // CDATA-wrapped config xml
                string xml = xmlReader.ReadString();

                // only load registered configuration items
                if (items.ContainsKey(configurationItemName))
                {
                    ConfigurationItemBase item = items[configurationItemName];
                    try
                    {
                        // If deserialization fails, <code>DeserializeObject</code> returns null.
                        object objValue = serializer.Deserialize(item.ObjValueType, xml);

                        // A null result counts as a failure: the item keeps its current value and,
                        // by skipping MarkSaved, stays unsaved.
                        if (objValue == null)
                        {
                            if (firstFound == null)
                                firstFound = ExceptionFactory.ConfigSerialize_Load(null, configurationItemName, xml, item.ObjValueType.Name);
                            continue;
                        }

                        item.ObjValue = objValue;
                        // Marking saved after loading makes the loaded value the baseline, so
                        // NeedsSaving stays false until the value changes.
                        item.MarkSaved();
                    }
                    catch (Exception ex)
                    {
                        if (firstFound == null)
                            firstFound = ExceptionFactory.ConfigSerialize_Load(ex, configurationItemName, xml, item.ObjValueType.Name);
                    }
                }
            }

            return firstFound;
        }

        /// <summary>
        /// Advances until the reader sits on an element with content; self-closing elements are
        /// passed over, so an item saved with no content is never loaded.
        /// </summary>
        bool GetNextElement(XmlReader xmlReader)
        {
            while (xmlReader.NodeType != XmlNodeType.Element || xmlReader.IsEmptyElement)
            {
                if (!xmlReader.Read())
                    return false;
            }
            return true;
        }

        internal void RegisterItem(ConfigurationItemBase item)
        {
            // Duplicate names would collide both in the dictionary and in the saved XML, so a
            // second item with the same name throws.
            if (items.ContainsKey(item.Name))
                throw ExceptionFactory.ConfigNode_DuplicateItem(item.Name);
            items.Add(item.Name, item);
        }
    }
}
