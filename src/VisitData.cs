/*
 * Pairs a parsed JSON payload with an XML document, both stored as public fields.
 */
using System.Xml;
using LitJson;

public class VisitData
{
    public JsonData JsonData;
    public XmlDocument Document;
    public VisitData(JsonData jsonData, XmlDocument document)
    {
        this.JsonData = jsonData;
        this.Document = document;
    }
}
