/*
 * Holds the text, visibility and maximum line count of one grid field, read from the child
 * elements of an XML node. Load keeps a reference to each matching child element. From then on,
 * each property setter also writes its new value into that element's inner text, so later edits
 * change the loaded document. Before Load, setters change only the in-memory values.
 */
using System;
using System.Xml;


namespace Allevex.CalsaTix.Core.Skin.Grid
{
    public class Field
    {
        private string _Text = "";
        public string Text
        {
            get { return _Text; }
            set { 
                _Text = value;
                if (nodeText != null)
                {
                    nodeText.InnerText = _Text;
                }
             }
        }
        private int _Visibility = 0;
        public int Visibility
        {
            get { return _Visibility; }
            set
            {
                _Visibility = value;
                if (nodeVisibility != null)
                {
                    nodeVisibility.InnerText = _Visibility + "";
                }
            }
        }

        private int _MaxLineCount = 2;
        public int MaxLineCount
        {
            get { return _MaxLineCount; }
            set 
            { 
                _MaxLineCount = value;
                if(nodeMaxLineCount!=null)
                {
                    nodeMaxLineCount.InnerText = _MaxLineCount + "";
                }
            }
        }

        /// <summary>
        /// These stay null until Load finds a child with the matching name; while null, setters
        /// skip writing to XML.
        /// </summary>
        private XmlNode nodeText = null;
        private XmlNode nodeVisibility = null;
        private XmlNode nodeMaxLineCount = null;

        public void Load(XmlNode node)
        {
            foreach (XmlNode i in node.ChildNodes)
            {
                // Names match exactly and case-sensitively; if a name repeats, the last child
                // wins.
                if (i.Name == "Text")
                {
                    nodeText = i;
                    Text = i.InnerText;
                }
                if (i.Name == "Visibility")
                {
                    nodeVisibility = i;
                    // Text that is not an integer, such as "abc" or "", throws and is ignored, so
                    // the previous value stays (0 here, 2 for MaxLineCount). The node reference is
                    // already set, so a later assignment will overwrite that text.
                    try
                    {
                        Visibility = Convert.ToInt32(i.InnerText);
                    }
                    catch { }
                }
                if (i.Name == "MaxLineCount")
                {
                    nodeMaxLineCount = i;
                    try
                    {
                        MaxLineCount = Convert.ToInt32(i.InnerText);
                    }
                    catch { }
                }
            }
        }
    }
}
