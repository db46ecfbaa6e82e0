/*
 * Splits a scanned barcode into parts by matching it against a list of templates. The
 * parameterless constructor builds a blank template whose public setters are then filled in. The
 * scanning constructor walks the templates in order and keeps the first one that passes the length
 * and prefix checks and whose barcode slice can be cut. Start and end positions are 1-based and
 * inclusive, and -1 marks a part that is absent. If no template fits, the whole scan becomes the
 * barcode, with type "???".
 */
using System;
using System.Collections.Generic;

namespace Allevex.CalsaTix.Core
{
    /// <summary>
    /// Класс для рассечения штрих-кода на составляющие
    /// </summary>
    public class BarcodeTemplate 
    {
        //-------------------------------------------------------------------------
        /// <summary>
        /// Конструктор для нового шаблона
        /// </summary>
        public BarcodeTemplate() {
            FullBarcode = "";
            Barcode = "";

            BCPrefix = "";
            BCType = "";
            // A blank template spans only position 1, and its kilogram and gram ranges are
            // disabled with -1.
            BCStartIndex = 1;
            BCEndIndex = 1;

            KGStartIndex = -1;
            KGEndIndex = -1;

            GMStartIndex = -1;
            GMEndIndex = -1;
        }   // public BarcodeTemplate()

        //-------------------------------------------------------------------------
        /// <summary>
        /// Конструктор для сканированного ШК штриха
        /// </summary>
        /// <param name="barcode">Отсканированный штрих-код</param>
        public BarcodeTemplate(String barcode, IEnumerable<BarcodeTemplate> barcodeTemplates)
        {
          // Исходный ШК
            FullBarcode = barcode;
            // The barcode must not be null, because its Length is read both here and in the
            // fallback.
            foreach (var barcodeTemplate in barcodeTemplates)
            {
                // An empty prefix matches every scan, and an end index of -1 always passes. With
                // prefix "22", BCStartIndex 3 and BCEndIndex 7, the scan "2212345678901" passes
                // and yields Barcode "12345".
                if (barcode.Length >= barcodeTemplate.BCPrefix.Length &&
                    barcode.Length >= barcodeTemplate.BCEndIndex &&
                    barcode.Length >= barcodeTemplate.KGEndIndex &&
                    barcode.Length >= barcodeTemplate.GMEndIndex &&
                    barcode.StartsWith(barcodeTemplate.BCPrefix)
                    )
                {
                    // Substring throws when the start is 0 or below, or when the start is more
                    // than one past the end. The catch then moves on to the next template, and
                    // later assignments overwrite any half-copied values.
                    try
                    {
                        // Префикс ШК
                        BCPrefix = barcodeTemplate.BCPrefix;

                        // Определяем настоящий ШК
                        BCStartIndex = barcodeTemplate.BCStartIndex;
                        BCEndIndex = barcodeTemplate.BCEndIndex;

                        // A -1 at either end keeps the whole scan as Barcode.
                        if (BCStartIndex != -1 && BCEndIndex != -1)
                            Barcode = FullBarcode.Substring(BCStartIndex - 1,
                                BCEndIndex - BCStartIndex + 1);
                        else
                            Barcode = barcode;

                        // Вес в кг
                        KGStartIndex = barcodeTemplate.KGStartIndex;
                        // The weight ranges are only copied here and never used to cut the scan.
                        KGEndIndex = barcodeTemplate.KGEndIndex;

                        // Вес в граммах
                        GMStartIndex = barcodeTemplate.GMStartIndex;
                        GMEndIndex = barcodeTemplate.GMEndIndex;

                        // Описание 
                        BCType = barcodeTemplate.BCType;
                    }
                    catch (Exception)
                    {
                        continue;
                    }

                    // The first template that succeeds wins, and this return skips the fallback.
                    return;
                }
            }


          // Если не нашли шаблон, то по стандарту
            Barcode = barcode; 

            // Префикс ШК
            BCPrefix = "";

            // Описание
            BCType = "???";

            // Првиый и последний символплы ШК
            BCStartIndex = 1;
            // Positions 1 through Length cover the whole scan.
            BCEndIndex = barcode.Length;

            // Вес в кг
            KGStartIndex = -1;
            KGEndIndex = -1;

            // Вес в граммах
            GMStartIndex = -1;
            GMEndIndex = -1;
        }   // public BarcodeTemplate()

        public string FullBarcode { get; private set; }
        public string Barcode { get; private set; }

        public string BCPrefix { get; set; }
        public string BCType { get; set; }
        public int BCStartIndex { get; set; }
        public int BCEndIndex { get; set; }
        public int KGStartIndex { get; set; }
        public int KGEndIndex { get; set; }
        public int GMStartIndex { get; set; }
        public int GMEndIndex { get; set; }
    }
}
