/*
 * Checks three core pieces against files in fresh temporary folders: barcode template strings
 * parsed and matched against scanned codes, the settings file written with defaults and read back
 * after changes, and a theme file loaded, edited through its static rows and saved. TempDir gives
 * each test its own empty directory, and the forms tests reuse it as well. The skin test copies
 * the theme first because Save writes back to the path that was loaded.
 */
using System;
using System.IO;
using Allevex.CalsaTix.Core;
using Allevex.CalsaTix.Core.Skin.Grid.Doc;
using Xunit;
using Skin = Allevex.CalsaTix.Core.Skin.Skin;

public class CalsaTixCoreTests
{
    /// <summary>
    /// The GUID in "N" format has no hyphens, so each call yields a new directory name; the folders
    /// are left in place after the tests.
    /// </summary>
    public static string TempDir()
    {
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    [Fact]
    public void BarcodeTemplateSplitsByTheFirstFittingTemplate()
    {
        Setup setup = new Setup(TempDir());
        setup.SetBCTemplateFromString("22|3|7|8|9|10|12|Весовой=2|1|13|-1|-1|-1|-1|EAN=");
        Assert.Equal("22|3|7|8|9|10|12|Весовой=2|1|13|-1|-1|-1|-1|EAN=", setup.GetBCTemplateAsString());

        // Indices are one-based and inclusive: for 2212345012345 the first template's prefix 22
        // matches, and characters 3 to 7 give 12345.
        BarcodeTemplate weighed = new BarcodeTemplate("2212345012345", setup.BarcodeTemplates);
        Assert.Equal("12345", weighed.Barcode);
        Assert.Equal("Весовой", weighed.BCType);
        Assert.Equal(8, weighed.KGStartIndex);
        Assert.Equal(12, weighed.GMEndIndex);

        // This code begins with 2 but not 22, so the first template is passed over and the second
        // takes all 13 characters; a code starting 22 also starts with 2, so list order decides
        // which template wins.
        BarcodeTemplate ean = new BarcodeTemplate("2012345678901", setup.BarcodeTemplates);
        Assert.Equal("2012345678901", ean.Barcode);
        Assert.Equal("EAN", ean.BCType);

        // With no matching prefix the whole code is kept, the type becomes ???, the end index is
        // its length of 7 and the weight fields stay -1.
        BarcodeTemplate none = new BarcodeTemplate("4600001", setup.BarcodeTemplates);
        Assert.Equal("4600001", none.Barcode);
        Assert.Equal("???", none.BCType);
        Assert.Equal(7, none.BCEndIndex);
        Assert.Equal(-1, none.KGStartIndex);
    }

    [Fact]
    public void SetupWritesDefaultsAndReadsBackWhatItWrote()
    {
        string dir = TempDir();
        Setup setup = new Setup(dir);
        Assert.True(File.Exists(Path.Combine(dir, "DMCFG.txt")));
        Assert.Equal(dir + "\\Base.sdf", setup.DBPath);

        setup.ImagePath = Path.Combine(dir, "images");
        setup.ScanBtnCode = 7;
        setup.FtpHost = "ftp.local";
        setup.FtpPort = 2121;
        setup.attr3name = "Цвет";
        setup.NeedFtp = true;
        setup.CellWithoutScan = true;
        setup.FirstStart = false;
        setup.UseNotificationOnEgaisArtPart = false;
        setup.PackID = 12;
        setup.WSTimeOut = 33;
        setup.BarcodeTemplates.Add(new BarcodeTemplate { BCPrefix = "29", BCStartIndex = 3, BCEndIndex = 8, BCType = "W" });
        setup.Write();

        // A new Setup on the same folder must see every value Write stored, while fields the test
        // never touched, such as attr4name, keep their defaults.
        Setup read = new Setup(dir);
        Assert.Equal(7, read.ScanBtnCode);
        Assert.Equal("ftp.local", read.FtpHost);
        Assert.Equal(2121, read.FtpPort);
        Assert.Equal("Цвет", read.attr3name);
        Assert.Equal("Атрибут 4", read.attr4name);
        Assert.True(read.NeedFtp);
        Assert.True(read.CellWithoutScan);
        Assert.False(read.FirstStart);
        Assert.False(read.UseNotificationOnEgaisArtPart);
        Assert.Equal(12, read.PackID);
        Assert.Equal(33, read.WSTimeOut);
        Assert.Equal(setup.ImagePath, read.ImagePath);
        Assert.True(Directory.Exists(read.ImagePath));
        // The added template's unset weight fields come back as -1, and it is the only template in
        // the string.
        Assert.Equal("29|3|8|-1|-1|-1|-1|W=", read.GetBCTemplateAsString());
    }

    [Fact]
    public void SkinLoadsFieldsAndSavesChanges()
    {
        string theme = Path.Combine(TempDir(), "theme.xml");
        File.Copy("data/theme.xml", theme);
        Skin.Load(theme);
        DocRow row = ArtDocRow.AllDataRow;
        Assert.Equal("Товар: @ArtName", row.ArtName.Text);
        Assert.Equal(1, row.ArtName.MaxLineCount);
        Assert.Equal(0, row.ArtPrice.Visibility);
        Assert.Equal("@CellName", CellDocRow.TaskDataRow.Cell.Text);

        row.ArtPrice.Visibility = 2;
        Skin.Save();
        Skin.Load(theme);
        Assert.Equal(2, ArtDocRow.AllDataRow.ArtPrice.Visibility);

        Exception e = Assert.Throws<Exception>(() => Skin.Load(theme + ".missing"));
        Assert.Contains("theme.xml.missing", e.Message);
    }
}
