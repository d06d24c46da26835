/*
 * Turns an object's readable properties into XML attributes, writing through a UTF-8 XmlTextWriter
 * into an in-memory stream. Callers start the document, open an element through GetWriter, call
 * GetProperties so the attributes attach to that open element, close it, end the document, and
 * then call GetXML to read the buffered text back. The property list comes from TypeFinder, while
 * the values are read from the passed object by name.
 */
using System;
using System.Xml;
using System.Reflection;
using System.IO;
using System.Text;

namespace garviVio
{
    /// <summary>
    /// Returning false drops the property; setting attributeData to non-empty text replaces the
    /// value's ToString output.
    /// </summary>
    public delegate bool translateComplexObject(Object needsreading, ref string attributeData);

    public class ObjectToXML
    {
        protected MemoryStream m_Stream;
        protected XmlTextWriter m_Writer;

        public ObjectToXML()
        {
            m_Stream = new MemoryStream();
            m_Writer = new XmlTextWriter(m_Stream, Encoding.UTF8);
        }

        public XmlTextWriter GetWriter()
        {
            return m_Writer;
        }

        public void StartDocument()
        {
            m_Writer.WriteStartDocument();
        }

        public void EndDocument()
        {
            m_Writer.WriteEndDocument();
        }

        public string GetXML()
        {
            // flush the writer first so that the whole buffered content reaches the stream
            m_Writer.Flush();

            // then, move back to the front of the stream and pull the string from the streamreader
            m_Writer.BaseStream.Seek(0, SeekOrigin.Begin);
            StreamReader reader = new StreamReader(m_Writer.BaseStream);
            string xml = reader.ReadToEnd();

            return xml;
        }

        public event translateComplexObject Translate;

        public void GetProperties(string library, string objectName, Object walkthis)
        {
            // examine all properties of this object, especially those that can be directly read
            System.Type objType = garviVio.TypeFinder.FindType(library, objectName);
            System.Reflection.PropertyInfo[] typeProps = objType.GetProperties();

            if (typeProps != null)
                foreach (System.Reflection.PropertyInfo iProp in typeProps)
                {
                    if (iProp.CanRead)
                        try
                        {
                            // The value is fetched by name from the object's runtime type, so a
                            // property missing there throws and is skipped by the empty catch.
                            object currentVal = walkthis.GetType().InvokeMember(iProp.Name, BindingFlags.GetProperty, null, walkthis, null);

                            string tData = "";
                            // Defaults to true so that, with no Translate handler, every readable
                            // property is written.
                            bool translated = true;

                            if (Translate != null)
                                translated = Translate(currentVal, ref tData);

                            if (translated)
                            {
                                // A null value makes ToString throw, so that property is silently
                                // left out.
                                if (tData != "")
                                    m_Writer.WriteAttributeString(iProp.Name, tData);
                                else m_Writer.WriteAttributeString(iProp.Name, currentVal.ToString());
                            }
                        }
                        catch { }
                }
        }
    }
}
