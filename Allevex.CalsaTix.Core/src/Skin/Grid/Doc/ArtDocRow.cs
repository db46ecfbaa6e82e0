using System.Xml;


namespace Allevex.CalsaTix.Core.Skin.Grid.Doc
{
    public static class ArtDocRow
    {
        /// <summary>
        /// Настройки полей на экране собранных док-в "Позиции"
        /// </summary>
        public static DocRow AllDataRow = new DocRow();
        public static DocRow ReadyDataRow = new DocRow();
        public static DocRow LeftDataRow = new DocRow();
        public static DocRow TaskDataRow = new DocRow();

        /// <summary>
        /// Аованса по узлу 
        /// </summary>
        /// <param name="node"></param>
        public static void ParseNode(XmlNode node)
        {
            foreach (XmlNode n in node.ChildNodes)
            {
                // Собранные данные
                if (n.Name == "AllData")
                {
                    AllDataRow.Load(n);
                }

                // Принятые данные на приеку
                if (n.Name == "ReadyData")
                {
                    ReadyDataRow.Load(n);
                }

                // Остатки у ячейки
                if (n.Name == "LeftData")
                {
                    LeftDataRow.Load(n);
                }

                // Задание по отбору
                if (n.Name == "TaskData")
                {
                    TaskDataRow.Load(n);
                }
            }
        }
    }
}
