using System;
using System.IO;
using System.Text;
using System.Xml;
using CyroRo.Apps;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Core.Extensions;

namespace Soldetix.Builder.Framework.Config
{
    public abstract class ConfigurationNodeDatabase : ConfigurationNodeBase
    {
        protected ConfigurationNodeDatabase(Soldetix.Builder.Serialization.IQsSerializer serializer)
            : base(serializer)
        {
        }

        /// <summary>
        /// Appends the XML to the caller's builder and returns the first error instead of throwing;
        /// only a null builder throws.
        /// </summary>
        public Exception Save(StringBuilder configXml)
        {
            if (configXml == null)
                throw CheckPoint.ParameterIsNull(nameof(configXml));

            Exception ex = null;
            try
            {
                using (StringWriter sw = new StringWriter(configXml))
                {
                    // Keeps the writer from closing the StringWriter; the using block disposes it.
                    xmlWriterSettings.CloseOutput = false;
                    using (XmlWriter w = XmlWriter.Create(sw, xmlWriterSettings))
                    {
                        // The writer is disposed before the StringWriter, flushing buffered output
                        // into configXml.
                        ex = StreamSettings(w);
                    }
                }
            }
            catch (Exception _ex)
            {
                ex = _ex;
            }
            return ex;
        }

        /// <summary>
        /// Loads the node.
        /// <para></para>
        /// Only configuration items registered via the node's constructor are actually modified.
        /// </summary>
        /// <param name="xmlAsString">A string argument containing the serialized configuration values in XML format.</param>
        /// <returns>
        /// Null if the load has succeeded; otherwise returns the first occured expection.
        /// </returns>
        /// <remarks>
        /// If there are some accidents, the configuration values are left in the instance's
        /// default state. This prevents possible exceptions related to bad config values.
        /// </remarks>
        public Exception Load(string xmlAsString)
        {
            Exception ex = null;
            // Empty input loads nothing and reports success, leaving every item at its default.
            if (xmlAsString.IsEmpty())
            {
                return null;
            }
            try
            {
                // Malformed XML surfaces as a returned exception; items read before the error keep
                // their loaded values.
                using (StringReader sr = new StringReader(xmlAsString))
                {
                    xmlReaderSettings.CloseInput = false;
                    using (XmlReader r = XmlReader.Create(sr, xmlReaderSettings))
                    {
                        ex = LoadSettings(r);
                    }
                }
            }
            catch (Exception _ex)
            {
                ex = _ex;
            }
            return ex;
        }
    }
}
