/*
 * Loads a theme XML file and applies its Grid/Doc/ArtRow and Grid/Doc/CellRow sections to the
 * static row settings in ArtDocRow and CellDocRow. The document and its path stay in static
 * fields, so Save writes the loaded XML back to the same file.
 */
using System;
using System.Xml;


namespace Allevex.CalsaTix.Core.Skin
{
    /// <summary>
    /// Класс описывает параметры внешнего вида программы
    /// </summary>
    public static class Skin
    {
        private static XmlDocument doc;
        private static String PathToFile;
        public static void Load(String pathToFile)
        {
            // The path is stored before loading, so it is changed even when the load fails.
            PathToFile = pathToFile;
            doc = new XmlDocument();
            try
            {
                // On failure, the exception is rethrown with the path and the original message,
                // but not as an inner exception.
                doc.Load(pathToFile);
            }
            catch (Exception ex)
            {
                throw new Exception("Не удалось загрузить файл с темой " + PathToFile + "!\r\n" + ex.Message);
            }
            // The row settings are static and are never reset, so a second Load keeps earlier
            // values for any field that the new file omits.
            ParseRootNode(doc.DocumentElement);
        }

        /// <summary>
        /// Save does nothing before the first Load. It writes the XML document as loaded, not the
        /// current DocRow field values.
        /// </summary>
        public static void Save()
        {
            try
            {
                if (doc != null)
                    doc.Save(PathToFile);
            }
            catch (Exception ex)
            {
                throw new Exception("Не удалось сохранить файл с темой " + PathToFile + "!\r\n" + ex.Message);
            }
        }

        private static void ParseRootNode(XmlNode element)
        {
            /// Цикл по всем элементам
            foreach (XmlNode e in element.ChildNodes)
            {
                /// ... из них ищем "Grid"
                if (e.Name == "Grid")
                {
                    ParseGridNode(e);
                    continue;
                }
            }
        }

        private static void ParseGridNode(XmlNode node)
        {
            /// Перебираем поля "Doc"
            foreach (XmlNode n in node.ChildNodes)
            {
                if (n.Name == "Doc") { ParseDocNode(n); }
            }
        }

        private static void ParseDocNode(XmlNode node)
        {
            /// Перебираем поля "ArtRow" и "CellRow"
            foreach (XmlNode n in node.ChildNodes)
            {
                if (n.Name == "ArtRow") { Grid.Doc.ArtDocRow.ParseNode(n); }
                if (n.Name == "CellRow") { Grid.Doc.CellDocRow.ParseNode(n); }
            }
        }
    }

}
