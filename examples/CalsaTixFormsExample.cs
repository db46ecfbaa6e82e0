/*
 * Builds a form holding an article row and a document line row, fills them from literal values and
 * prints the heights the two controls end up with. The DocDetRow is told which fields it shows
 * before any value is set, and UpdateRow is called only after every field and value is in place.
 * The form's message loop runs only when --show is among the arguments.
 */
using System;
using System.Windows.Forms;
using Allevex.CalsaTix.Core.Skin.Grid.Doc;
using Allevex.CalsaTix.Forms;

/// <summary>014: an ArtRow and a DocDetRow on a form, filled, with their heights; --show shows the form.</summary>
static class CalsaTixFormsExample
{
    public static void Run(string[] args)
    {
        Form form = new Form { Text = "CalsaTix rows", Width = 260, Height = 300 };
        ArtRow art = new ArtRow { Width = 240, Dock = DockStyle.Top };
        art.ArtName = "Молоко пастеризованное отборное 3,2% в бутылке из стекла";
        art.ArtBarcode = "4600000000001";
        art.ArtPrice = "89.90";
        DocDetRow line = new DocDetRow { Width = 240, Dock = DockStyle.Top };
        line.ArtNameField = ArtDocRow.AllDataRow.ArtName;
        line.CellNameField = ArtDocRow.AllDataRow.Cell;
        line.QuantField = ArtDocRow.AllDataRow.Quant;
        line.ArtName = art.ArtName;
        line.CellName = "A-01-02";
        line.LogQuant = 4;
        line.TaskQuant = 10;
        line.UpdateRow();
        // Both rows dock to the top, and Windows Forms docks the control added last first, so the
        // ArtRow added after this one sits above the DocDetRow.
        form.Controls.Add(line);
        form.Controls.Add(art);
        Console.WriteLine("ArtRow height " + art.Height + ", DocDetRow height " + line.Height);
        if (Array.IndexOf(args, "--show") >= 0)
            Application.Run(form);
    }
}
