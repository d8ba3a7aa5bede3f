/*
 * Validates an XML file against an XSD schema, taking the XML, schema and report paths from the
 * first three command-line arguments. Main loads the document once only to count its elements,
 * which sizes the progress bar form, then reads it again through a schema-validating reader. Each
 * element name, attribute value and text value goes to the report as it is read, while
 * ValidationCallBack adds error markers with line and position and clears the shared bValid flag.
 * With no validation error, the report is recreated holding only a valid-document message.
 */
using System; 
using System.Xml;
using System.Xml.Schema;
using System.Windows.Forms;
using System.IO;

namespace EMens
{
  public class ValidaXmlDoc
  {
    /// <summary>
    /// Shared between the callback and Main; any validation event clears it, warnings included,
    /// since the callback never checks severity.
    /// </summary>
    private static bool bValid = true;
    private static StreamWriter  swErrori;
    /// <summary>
    /// Progress bar maximum: the element count from the first load, or 100 if that load throws.
    /// </summary>
    private static int MaxEle ;
    private static string sValAtt;

    public static void ValidationCallBack (object sender, ValidationEventArgs e)
    {
      bValid = false;
      Errori("\n\r__Err1__",swErrori);
      Errori(" Riga="+e.Exception.LineNumber.ToString(),swErrori);
      Errori(" Posizione="+e.Exception.LinePosition.ToString(),swErrori);
      Errori(" __FineErr1__ "+e.Message,swErrori);
    }

    public static void Main(string[] args)
    {
      // With fewer than three arguments the concatenated arguments are shown and no report file is
      // written; extra arguments past the third are ignored.
      if (args.Length <3)
      {
        string sParam ="";
        for(int i=0; i<args.Length; i++)
          sParam += args[i];
        string sErrore = string.Format("Paramatri passati:\n {0} \nSono errati", sParam);
        MessageBox.Show(sErrore,"Paghe-EMens errore in xsdvalid " )  ;
        return;
      }
      
      string  sFileXml = args[0];
      string  sFileSchema = args[1];    
      string  sFileRTF = args[2];    
      // crea file tipo rtf
      try
      {
        swErrori = File.CreateText(sFileRTF);
        swErrori.Flush();
      }
      catch (Exception e)
      {
        // Let the user know what went wrong.
        MessageBox.Show("Errore durante creazione file errori\n"+
                        "Descrizione errore : "+e.Message,"Paghe-EMens errore in xsdvalid.exe " )  ;
        return ;
      }

      try
      {
        XmlDocument doc =new XmlDocument();
        // A null resolver keeps the load from fetching external DTDs or entities.
        doc.XmlResolver = null;
        doc.Load(sFileXml);
        XmlNodeList ele = doc.GetElementsByTagName("*");
        MaxEle = ele.Count;
      }
      catch
      {
        MaxEle = 100;
      }

      XmlTextReader xml_doc = null;
      XmlTextReader xsd_doc = null;
      try
      { 
        clsFormProBar f = new clsFormProBar();
        f.progressBar1.Maximum = MaxEle; 
        f.Visible = true;
   
        xml_doc = new XmlTextReader(sFileXml);  
        xsd_doc = new XmlTextReader(sFileSchema);
        XmlSchemaCollection schemaCollection = new XmlSchemaCollection();
        schemaCollection.ValidationEventHandler += new System.Xml.Schema.ValidationEventHandler (ValidationCallBack);
        // An empty namespace argument makes the collection register the schema under its own
        // targetNamespace.
        schemaCollection.Add ("", xsd_doc);

        XmlValidatingReader validator = new XmlValidatingReader (xml_doc);
        validator.ValidationType = ValidationType.Schema;
        validator.Schemas.Add(schemaCollection);
        validator.ValidationEventHandler += new System.Xml.Schema.ValidationEventHandler (ValidationCallBack);
        // read
        while(validator.Read())
        {
          // Steps on every node, text and whitespace too, so the bar can hit its element-count
          // maximum early and then stays full.
          f.progressBar1.PerformStep();

          switch (validator.NodeType)
          {
              case XmlNodeType.Element:
                // element node
                Errori("\r\n __Ele__ " + validator.Name,swErrori);
                for ( int i = 0; i < validator.AttributeCount; i++ )
                {
                  validator.MoveToAttribute( i );
                  sValAtt =  "";
                  // Attributes supplied as schema defaults are reported with an empty value.
                  if (!validator.IsDefault)
                    sValAtt = validator.Value;
                  Errori("\r\n __Ele__ " + validator.Name + " __Val__ " + sValAtt,swErrori);
                }
                break;
              case XmlNodeType.Text:
                Errori(" __Val__ " + validator.Value,swErrori);
                break;
          }
        }
        if (bValid)
        {
          swErrori.Close();
          // Recreating the file truncates it, discarding the element trace written during the
          // read.
          swErrori = File.CreateText(sFileRTF);
          Errori("Documento valido\r\n",swErrori);
        }
      }
      catch( Exception e)
      {
        bValid = false;
        Errori("\n __Err2__"+e.Message,swErrori);
        MessageBox.Show("Errore genrico\n"+e.Message,
                        "Paghe-EMens errore in xsdvalid ");
      }
      finally
      {
        // Closing xml_doc also releases the document that the validator reads through it.
        if (xml_doc != null) xml_doc.Close();
        if (xsd_doc != null) xsd_doc.Close();
        swErrori.Flush();
        swErrori.Close();
        swErrori = null ;
      }
    }

  // routine di stampa messaggi
    public static void Errori (string stringa, TextWriter tw)
    {
      tw.Write(stringa);
      tw.Flush();
    }
  } // fine ValidaXmlDoc
}
