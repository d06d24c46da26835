using System;
using System.Xml;
using System.Reflection;

namespace garviVio
{
    /// <summary>
    /// Return true when the value was handled, which skips the default string assignment.
    /// </summary>
    public delegate bool ObjectWriter(object baseobject, string property, string propertyValue);

    public class XMLToObject
    {
        protected XmlDocument m_Reader;

        public XMLToObject()
        {
            m_Reader = new XmlDocument();
        }

        public event ObjectWriter SetProperty;

        // this will populate just the properties that belong to this object
        public void PopulateObject(string library, string objectName, string xml, Object walkthis)
        {
            //load the ReadFrom XML
            m_Reader.LoadXml(xml);

            if (m_Reader.DocumentElement != null)
            {
                // A null result makes the next line throw, and that is not caught here.
                System.Type objType = garviVio.TypeFinder.FindType(library, objectName);
                System.Reflection.PropertyInfo[] typeProps = objType.GetProperties();

                if (typeProps != null)
                    foreach (System.Reflection.PropertyInfo iProp in typeProps)
                    {
                        try
                        {
                            // Attributes of the root element are matched to properties by exact
                            // name.
                            XmlNode iNode = m_Reader.DocumentElement.Attributes.GetNamedItem(iProp.Name);

                            bool bTranslated = false;

                            // The handler sees an empty string when the attribute is absent.
                            if (SetProperty != null)
                                bTranslated = SetProperty(walkthis, iProp.Name, (iNode == null?"":iNode.Value));

                            // A writable property is assigned whether or not it holds a value yet.
                            if (!bTranslated && iProp.CanWrite)
                            {
                                // now, attempt to set it from the read value in xml
                                if (iNode != null)
                                {
                                    // this should operate fine for all simple private variables that are accessible 
                                    // via publicly accessible properties as long as they have a string as input
                                    walkthis.GetType().InvokeMember(iProp.Name, BindingFlags.SetProperty, null, walkthis, new object[] { iNode.Value });
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
            }
        }

    }

}
