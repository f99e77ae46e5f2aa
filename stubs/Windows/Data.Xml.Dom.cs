// Stand-in for the phone's Windows Runtime: Windows.Data.Xml.Dom, over System.Xml.
using System.Collections.ObjectModel;
using System.Linq;
using SystemXml = System.Xml;

namespace Windows.Data.Xml.Dom
{
    public interface IXmlNode
    {
        string NodeName { get; }
        string InnerText { get; }
        XmlNodeList ChildNodes { get; }
    }

    public sealed class XmlNodeList : ReadOnlyCollection<IXmlNode>
    {
        internal XmlNodeList(SystemXml.XmlNodeList nodes)
            : base(nodes.Cast<SystemXml.XmlNode>().Select(node => (IXmlNode)new XmlNode(node)).ToList())
        {
        }
    }

    internal sealed class XmlNode : IXmlNode
    {
        private readonly SystemXml.XmlNode node;

        internal XmlNode(SystemXml.XmlNode node)
        {
            this.node = node;
        }

        public string NodeName
        {
            get { return node.Name; }
        }

        public string InnerText
        {
            get { return node.InnerText; }
        }

        public XmlNodeList ChildNodes
        {
            get { return new XmlNodeList(node.ChildNodes); }
        }
    }

    public sealed class XmlDocument
    {
        private readonly SystemXml.XmlDocument document = new SystemXml.XmlDocument();

        public void LoadXml(string xml)
        {
            document.LoadXml(xml);
        }

        public XmlNodeList GetElementsByTagName(string tagName)
        {
            return new XmlNodeList(document.GetElementsByTagName(tagName));
        }

        public string GetXml()
        {
            return document.OuterXml;
        }
    }
}
