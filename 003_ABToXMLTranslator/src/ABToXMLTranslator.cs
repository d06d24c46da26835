/*
 * Converts business-layer person and company objects to XML and back, passing each document
 * through a caller-supplied XSLT stylesheet. TranslateToXML wraps the properties that ObjectToXML
 * writes in a root element. For companies, a Translate callback turns a string collection into
 * Trade elements, which are appended under a Trades node before styling. TranslateToAB works in
 * reverse: it keeps the raw input's Trades element before styling, and its SetProperty callback
 * rebuilds the company's Trades collection from that node. Both classes hold the trades data in an
 * instance field that each company call overwrites.
 */
namespace ABToXMLTranslator {
   using System.IO;
   using System.Xml;
   using System.Xml.Xsl;
   using Interop.tsComUtils;
   using Interop.tsGoldSuiteManager;
   using Interop.tsObjectFactory;
   using garviVio;

   public class TranslateToXML {
      /// <summary>
      /// Inner XML of the Trade elements captured during the latest CompanyToXML call.
      /// </summary>
      private string tradesNodes = "";
      
      public TranslateToXML() {
      }

      /// <summary>
      /// Returns true for any value that is not a StringCollection, and false after converting one.
      /// For example, {"Plumbing","Roofing"} becomes &lt;Trade Name="Plumbing" /&gt;&lt;Trade
      /// Name="Roofing" /&gt;.
      /// </summary>
      public bool objectTranslator( object needsTranslation, ref string attributeData ) {
         attributeData = "";
         bool continueToProcessNormally = true;
         // If several StringCollection properties arrive, each call overwrites tradesNodes, so
         // only the last one is kept.
         if( needsTranslation is StringCollection ) {
            XmlDocument oXML = new XmlDocument();
            // The temporary root only parents the Trade nodes; only its InnerXml is kept.
            oXML.LoadXml( "<Trades/>" );
            StringCollection trades = ( StringCollection )needsTranslation;
            foreach( string trade in trades ) {
               XmlNode oNode = oXML.CreateNode( XmlNodeType.Element, "Trade", "" );
               XmlAttribute oAtt = oXML.CreateAttribute( "Name" );
               oAtt.Value = trade;
               oNode.Attributes.Append( oAtt );
               oXML.DocumentElement.AppendChild( oNode );
            }
            // The callback runs during GetProperties, so this field must be filled before
            // CompanyToXML appends it. If the company has no StringCollection property, the field
            // keeps the "" that CompanyToXML set before GetProperties.
            this.tradesNodes = oXML.DocumentElement.InnerXml;
            continueToProcessNormally = false;
         }
         return continueToProcessNormally;
      }

      /// <summary>
      /// Unlike CompanyToXML, no Translate handler is attached here.
      /// </summary>
      public string PersonToXML( object oPerson, string stylesheet ) {
         ObjectToXML oto = new ObjectToXML();
         oto.StartDocument();
         XmlWriter xWriter = oto.GetWriter();
         xWriter.WriteStartElement( "Person" );         
         // GetProperties writes into the writer from GetWriter, so it must run between the start
         // and end of Person to land inside it.
         oto.GetProperties( "Interop.ABBusinessLayer.dll", "IPerson2", oPerson );
         xWriter.WriteEndElement();
         oto.EndDocument();
         return this.StyleData( oto.GetXML(), stylesheet );
      }
      
      public string CompanyToXML( object oCompany, string stylesheet ) {
         ObjectToXML oto = new ObjectToXML();
         // The handler is attached before GetProperties so that it fires while the properties are
         // written.
         oto.Translate += new translateComplexObject( this.objectTranslator );
         // Without this reset, a company with no collection would receive the trades of the
         // previous call.
         this.tradesNodes = "";
         oto.StartDocument();
         XmlWriter xWriter = oto.GetWriter();
         xWriter.WriteStartElement( "Company" );
         oto.GetProperties( "Interop.ABBusinessLayer.dll", "ICompany", oCompany );
         xWriter.WriteEndElement();
         oto.EndDocument();
         //We want to append the trades information to the input&output xml
         string outXML = oto.GetXML();
         XmlDocument oXML = new XmlDocument();
         oXML.LoadXml( outXML );
         // The Trades element is added as the last child of the root even when tradesNodes is "",
         // which yields an empty Trades element.
         XmlNode tradesNode = oXML.CreateNode( XmlNodeType.Element, "Trades", "" );
         tradesNode.InnerXml = this.tradesNodes;
         oXML.DocumentElement.AppendChild( tradesNode );
         return this.StyleData( oXML.OuterXml, stylesheet );
      }

      /// <summary>
      /// Loads both strings as XML, compiles the stylesheet, transforms into a UTF-8 memory stream,
      /// then reads the stream back as a string.
      /// </summary>
      protected string StyleData( string xml, string stylesheet ) {
            XmlDocument oXml = new XmlDocument();
            oXml.LoadXml( xml );
            
            XmlDocument oXsl = new XmlDocument();
            // The stylesheet argument must be XSLT text, not a file path, because LoadXml parses
            // it directly.
            oXsl.LoadXml( stylesheet );

            XslCompiledTransform oTran = new XslCompiledTransform();
            oTran.Load( oXsl.CreateNavigator() );

            MemoryStream oStream = new MemoryStream();
            XmlTextWriter textWriter = new System.Xml.XmlTextWriter( oStream, System.Text.Encoding.UTF8 );

            oTran.Transform( oXml.CreateNavigator(), null, textWriter );

            // Flushing pushes buffered output into the stream; without it the result could be
            // truncated or empty.
            textWriter.Flush();
            // Writing leaves the position at the end, so without this rewind ReadToEnd would
            // return "".
            textWriter.BaseStream.Seek( 0, SeekOrigin.Begin );
            StreamReader sr = new StreamReader( textWriter.BaseStream );

            return sr.ReadToEnd();
      }
   }

   public class TranslateToAB {
      private const string SOLVINOR_DEV_ID = "00000000-0000-0000-0000-000000000000";

      private SuiteManager suiteManager;
      protected IObjectFactory objectFactory;
      /// <summary>
      /// The Trades element of the latest SetCompanyProperties input, or null if absent; it is read
      /// during PopulateObject.
      /// </summary>
      protected XmlNode tradesNode = null;

      public TranslateToAB() {
         this.suiteManager = new SuiteManagerClass();
         // The same COM object serves as both suite manager and object factory; DeveloperID is set
         // before InitializeSecurity runs.
         this.objectFactory = ( IObjectFactory )this.suiteManager;
         this.objectFactory.DeveloperID = SOLVINOR_DEV_ID;
         this.suiteManager.InitializeSecurity();
      }

      /// <summary>
      /// Handles only the Trades property of a Company and returns true only when it replaces the
      /// collection. For example, two Trade children named A and B give a new collection containing
      /// A and B.
      /// </summary>
      public bool objectTranslator( object baseobject, string property, string propertyValue ) {
         bool hasBeenTranslated = false;
         if( ( baseobject is Interop.ABBusinessLayer.Company ) && property == "Trades" && this.tradesNode != null ) {
            XmlNodeList tradesnodes = this.tradesNode.ChildNodes;
            // An empty Trades element returns false, so this handler leaves company.Trades
            // unchanged.
            if( tradesnodes.Count > 0 ) {
               Interop.ABBusinessLayer.Company company = ( Interop.ABBusinessLayer.Company )baseobject;
               company.Trades = new StringCollection();
               foreach( XmlNode node in tradesnodes ) {
                  // A child without a Name attribute makes GetNamedItem return null, and the Value
                  // access then throws.
                  string tradeName = node.Attributes.GetNamedItem( "Name" ).Value;
                  company.Trades.Add( tradeName );
               }
               hasBeenTranslated = true;
            }
         }
         return hasBeenTranslated;
      }

      public void SetPersonProperties( string xml, object person, string stylesheet ) {
         // Person input is styled, then populated with no SetProperty handler.
         xml = this.StyleData( xml, stylesheet );
         XMLToObject xto = new XMLToObject();
         xto.PopulateObject( "Interop.ABBusinessLayer.dll", "IPerson2", xml, person );
      }

      public void SetCompanyProperties( string xml, object company, string stylesheet ) {
         XmlDocument oXML = new XmlDocument();
         oXML.LoadXml( xml );
         // Trades is read from the raw input before styling, so it is found even if the stylesheet
         // drops it; it must be a direct child of the root element.
         this.tradesNode = oXML.DocumentElement.SelectSingleNode( "Trades" );      
         xml = this.StyleData( xml, stylesheet );
         XMLToObject xto = new XMLToObject();
         // The handler must be attached before PopulateObject for the Trades property to reach it.
         xto.SetProperty += new ObjectWriter( this.objectTranslator );
         xto.PopulateObject( "Interop.ABBusinessLayer.dll", "ICompany", xml, company );      
      }      

      /// <summary>
      /// Performs the same in-memory transform as TranslateToXML.StyleData.
      /// </summary>
      protected string StyleData( string xml, string stylesheet ) {
            XmlDocument oXml = new XmlDocument();
            oXml.LoadXml( xml );

            XmlDocument oXsl = new XmlDocument();
            oXsl.LoadXml( stylesheet );

            XslCompiledTransform oTran = new XslCompiledTransform();
            oTran.Load( oXsl.CreateNavigator() );

            MemoryStream oStream = new MemoryStream();
            XmlTextWriter textWriter = new System.Xml.XmlTextWriter( oStream, System.Text.Encoding.UTF8 );

            oTran.Transform( oXml.CreateNavigator(), null, textWriter );

            textWriter.Flush();
            textWriter.BaseStream.Seek( 0, SeekOrigin.Begin );
            StreamReader sr = new StreamReader( textWriter.BaseStream );

            return sr.ReadToEnd();
      }
   }
}
