/*
 * Holds the display settings for one document grid row as a set of Field objects with defaults.
 * Cell, ArtName and Quant get preset text and visibility, and the rest start from Field's own
 * defaults. Load overrides them from an XML element: it hands each direct child whose name matches
 * a field to that field's own Load. Unknown names are ignored, and a repeated name is passed to
 * the same field again, in document order. Each instance is independent, and separate rows such as
 * ready, left and task data each hold their own copy.
 */
using System.Xml;

namespace Allevex.CalsaTix.Core.Skin.Grid.Doc
{
    public class DocRow
    {
        /// <summary>
        /// Поля на пользовательском интерфейсе
        /// </summary>
        public Field Cell = new Field { Text = "Ячейка: @CellName", Visibility = 2 };
        /// <summary>
        /// The preset Text values embed @-prefixed tokens. The matching field keeps this text and
        /// visibility unless its XML element is loaded.
        /// </summary>
        public Field ArtName = new Field { Text = "@ArtName", Visibility = 1 };
        /// <summary>
        /// A field declared with new Field() gets only what Field's constructor gives it, until XML
        /// is loaded into it.
        /// </summary>
        public Field ArtBarcode = new Field();
        public Field ArtPrice = new Field();
        public Field ArtAttr1 = new Field();
        public Field ArtAttr2 = new Field();
        public Field ArtAttr3 = new Field();
        public Field ArtAttr4 = new Field();
        public Field ArtAttr5 = new Field();
        public Field ArtAttr6 = new Field();
        public Field ArtAttr7 = new Field();
        public Field ArtAttr8 = new Field();
        public Field ArtAttr9 = new Field();
        public Field ArtAttr10 = new Field();
        public Field Limit = new Field();
        public Field Quant = new Field { Text = "Кол-во: @LogQuant", Visibility = 2 };

        /// <summary>
        /// Метод загружает значения полей из узла node
        /// </summary>
        /// <param name="node"></param>
        public void Load(XmlNode node)
        {
            // Only direct children are examined, so elements nested deeper are never matched.
            foreach (XmlNode n in node.ChildNodes)
            {
                // The name comparison is exact and case-sensitive, and continue skips the
                // remaining checks once a field has taken the element.
                if (n.Name == "Cell")
                {
                    Cell.Load(n);
                    continue;
                }
                if (n.Name == "ArtName")
                {
                    ArtName.Load(n);
                    continue;
                }
                if (n.Name == "ArtBarcode")
                {
                    ArtBarcode.Load(n);
                    continue;
                }
                if (n.Name == "Quant")
                {
                    Quant.Load(n);
                    continue;
                }
                if (n.Name == "ArtPrice")
                {
                    ArtPrice.Load(n);
                    continue;
                }
                if (n.Name == "ArtAttr1")
                {
                    ArtAttr1.Load(n);
                    continue;
                }
                if (n.Name == "ArtAttr2")
                {
                    ArtAttr2.Load(n);
                    continue;
                }
                if (n.Name == "ArtAttr3")
                {
                    ArtAttr3.Load(n);
                    continue;
                }
                if (n.Name == "ArtAttr4")
                {
                    ArtAttr4.Load(n);
                    continue;
                }
                if (n.Name == "ArtAttr5")
                {
                    ArtAttr5.Load(n);
                    continue;
                }
                if (n.Name == "ArtAttr6")
                {
                    ArtAttr6.Load(n);
                    continue;
                }
                if (n.Name == "ArtAttr7")
                {
                    ArtAttr7.Load(n);
                    continue;
                }
                if (n.Name == "ArtAttr8")
                {
                    ArtAttr8.Load(n);
                    continue;
                }
                if (n.Name == "ArtAttr9")
                {
                    ArtAttr9.Load(n);
                    continue;
                }
                if (n.Name == "ArtAttr10")
                {
                    ArtAttr10.Load(n);
                    continue;
                }
                if (n.Name == "Limit")
                {
                    Limit.Load(n);
                    continue;
                }
            }
        }
    }

}
