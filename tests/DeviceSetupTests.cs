/*
 * Drives the setup form end to end through its real controls, as a user would. Each test builds a
 * form from the sample description, may apply a saved configuration string to it, shows it, and
 * pumps messages so the tree and editors exist. The helpers search the control tree by type and
 * predicate, flatten the tree nodes in display order, press OK to read back the configuration XML,
 * and find its elements by their strName attribute. Round trips feed one form's OK output into a
 * second form. One test runs the program's Main through reflection, with an idle handler that
 * presses OK and the console output captured.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using DEVICE_SETUP;
using Mobile;
using Xunit;

public class DeviceSetupTests
{
    /// <summary>
    /// Read once, relative to the working directory; tests that need a different description build
    /// a changed copy with Replace, so the file itself is never edited.
    /// </summary>
    static readonly string Description = File.ReadAllText("sample/scanner.xml");

    /// <summary>
    /// The previous configuration is applied before Show, so checks and values already reflect it
    /// when the tree is first drawn; hidden ids go straight to the constructor. DoEvents lets the
    /// shown form finish building its child controls before the tests search them.
    /// </summary>
    static frmMain Open(string previous = null, params int[] hidden)
    {
        frmMain form = new frmMain(Description, "scanner.xml", hidden);
        if (previous != null)
            form.SetStrConfig(previous);
        form.Show();
        Application.DoEvents();
        return form;
    }

    /// <summary>
    /// Depth-first search in which a control is tested before its children, so the first match in
    /// Controls order wins and the predicate is how a test picks one label among several. It
    /// returns null when nothing fits, which the tests use to assert that an editor is absent.
    /// </summary>
    static T Find<T>(Control parent, Func<T, bool> fits = null) where T : Control
    {
        foreach (Control c in parent.Controls)
        {
            T found = c as T;
            if (found != null && (fits == null || fits(found)))
                return found;
            found = Find(c, fits);
            if (found != null)
                return found;
        }
        return null;
    }

    /// <summary>
    /// Matches the visible node text exactly, for example "Timeout (s)"; First throws if no node
    /// has that text, so a hidden node cannot be looked up this way.
    /// </summary>
    static TreeNode Node(frmMain form, string name)
    {
        return All(Find<TreeView>(form).Nodes[0]).First(n => n.Text == name);
    }

    static TreeNode[] All(TreeNode node)
    {
        // Pre-order flattening: the node itself, then each child's subtree in order. That yields
        // the display sequence Scanner, Reading, Beep, and so on, as asserted in the start-up
        // test.
        return new[] { node }.Concat(node.Nodes.Cast<TreeNode>().SelectMany(All)).ToArray();
    }

    static string Ok(frmMain form)
    {
        // The button is clicked rather than a method called, so the form's own OK path commits the
        // editor values; DoEvents lets the close finish before OkClosing is checked.
        Find<System.Windows.Forms.Button>(form, b => b.Text == "&OK").PerformClick();
        Application.DoEvents();
        Assert.True(form.OkClosing());
        return form.GetStrConfig();
    }

    static XmlElement Element(string config, string name)
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(config);
        // The name is pasted into the XPath between single quotes, so it must not contain an
        // apostrophe. A missing element returns null, which is how the tests show that a hidden
        // parameter was left out of the output.
        return (XmlElement)doc.SelectSingleNode("//*[@strName='" + name + "']");
    }

    [Fact]
    public void MainAppliesAPreviousConfigurationAndPrintsTheNewOneOnOk()
    {
        // The first form saves Beep set to Off into a temporary file, which Main then reads as the
        // previous configuration.
        frmMain first = Open();
        Find<TreeView>(first).SelectedNode = Node(first, "Beep");
        Find<ComboBox>(first).SelectedItem = "Off";
        string previous = Path.GetTempFileName();
        File.WriteAllText(previous, Ok(first));

        TreeNode[] shown = null;
        EventHandler idle = null;
        // Main shows its form and blocks in its own message loop, so this handler runs inside that
        // loop. It unsubscribes first so it fires only once, records the nodes shown, and clicks
        // OK to let Main return.
        idle = delegate
        {
            Application.Idle -= idle;
            Form form = Application.OpenForms[0];
            shown = All(Find<TreeView>(form).Nodes[0]);
            Find<System.Windows.Forms.Button>(form, b => b.Text == "&OK").PerformClick();
        };
        Application.Idle += idle;
        // The console is redirected so that what Main prints after closing can be parsed; the
        // finally block restores it even if Invoke throws.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            // Main is non-public, so it is reached by reflection. The arguments are the
            // description file, the previous configuration file and the hidden id "4", the id
            // whose node, Suffix, must then be missing.
            typeof(frmMain).Assembly.GetType("Mobile.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { new[] { "sample/scanner.xml", previous, "4" } });
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.DoesNotContain(shown, n => n.Text == "Suffix");
        // Line one is the closing message and line two is the configuration XML, in which Beep
        // keeps Off from the previous file and Suffix is absent.
        string[] lines = output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
        Assert.Equal("Closing with: Finish", lines[0]);
        Assert.Equal("Off", Element(lines[1], "Beep").GetAttribute("strValue"));
        Assert.Null(Element(lines[1], "Suffix"));
    }

    [Fact]
    public void StartsOnTheSampleAndShowsTheCheckedTree()
    {
        using (frmMain form = Open())
        {
            TreeView tree = Find<TreeView>(form);
            Assert.Equal("Scanner", tree.Nodes[0].Text);
            Assert.Same(tree.Nodes[0], tree.SelectedNode);
            Assert.Equal(new[] { "Scanner", "Reading", "Beep", "Timeout (s)", "Output", "Prefix", "Suffix", "Symbologies", "EAN-13" },
                All(tree.Nodes[0]).Select(n => n.Text).ToArray());
            Assert.All(All(tree.Nodes[0]), n => Assert.True(n.Checked));
            // Each node's Tag holds its model object: a GroupNode for folders and a typed
            // parameter, such as EnumParameter, for leaves.
            Assert.IsType<GroupNode>(Node(form, "Symbologies").Tag);
            Assert.IsType<EnumParameter>(Node(form, "Beep").Tag);
        }
    }

    [Fact]
    public void SelectingShowsTheParameterEditorOrTheFolderPrompt()
    {
        using (frmMain form = Open())
        {
            TreeView tree = Find<TreeView>(form);
            // Selecting a parameter shows a number editor loaded with the value 5 and the maximum
            // 30 from the description, plus labels for the node and its parent folder.
            tree.SelectedNode = Node(form, "Timeout (s)");
            NumericUpDown number = Find<NumericUpDown>(form);
            Assert.Equal(5, number.Value);
            Assert.Equal(30, number.Maximum);
            Assert.NotNull(Find<Label>(form, l => l.Text == "Timeout (s)"));
            Assert.NotNull(Find<Label>(form, l => l.Text == "Reading"));
            Assert.Null(Find<Label>(form, l => l.Text == "Please, choose a subitem."));

            // Selecting a folder removes the editor and shows the prompt in its place.
            tree.SelectedNode = Node(form, "Output");
            Assert.Null(Find<NumericUpDown>(form));
            Assert.NotNull(Find<Label>(form, l => l.Text == "Output"));
            Assert.NotNull(Find<Label>(form, l => l.Text == "Please, choose a subitem."));
        }
    }

    [Fact]
    public void EditsAndChecksReachTheConfigurationOnOk()
    {
        frmMain form = Open();
        TreeView tree = Find<TreeView>(form);
        tree.SelectedNode = Node(form, "Prefix");
        Find<TextBox>(form).Text = "<<";
        tree.SelectedNode = Node(form, "Timeout (s)");
        Find<NumericUpDown>(form).Value = 12;
        tree.SelectedNode = Node(form, "Beep");
        Find<ComboBox>(form).SelectedItem = "Off";
        // Unchecking Output also clears the nodes beneath it, as the asserted EAN-13, Prefix and
        // Symbologies show, while Beep outside it stays checked.
        Node(form, "Output").Checked = false;
        Assert.False(Node(form, "EAN-13").Checked);
        Assert.True(Node(form, "Beep").Checked);

        // Element names give the kind: ROOT, FOLDER or PARAMETER. An enum keeps both its text
        // "Off" and its index "0", and the number keeps its value in strValueNum.
        string config = Ok(form);
        Assert.Equal("ROOT", Element(config, "Scanner").Name);
        XmlElement prefix = Element(config, "Prefix");
        Assert.Equal("PARAMETER", prefix.Name);
        Assert.Equal("3", prefix.GetAttribute("strId"));
        Assert.Equal("<<", prefix.GetAttribute("strValue"));
        Assert.Equal("STRING", prefix.GetAttribute("strParType"));
        Assert.Equal("False", prefix.GetAttribute("strChecked"));
        Assert.Equal("12", Element(config, "Timeout (s)").GetAttribute("strValueNum"));
        Assert.Equal("Off", Element(config, "Beep").GetAttribute("strValue"));
        Assert.Equal("0", Element(config, "Beep").GetAttribute("strValueNum"));
        Assert.Equal("True", Element(config, "Beep").GetAttribute("strChecked"));
        Assert.Equal("FOLDER", Element(config, "Symbologies").Name);
        Assert.Equal("False", Element(config, "Symbologies").GetAttribute("strChecked"));
        Assert.Equal("False", Element(config, "EAN-13").GetAttribute("strChecked"));
    }

    [Fact]
    public void CancelKeepsThePreviousConfiguration()
    {
        frmMain form = Open();
        string before = form.GetStrConfig();
        Node(form, "Reading").Checked = false;
        // After Cancel, OkClosing is false and GetStrConfig still returns the configuration from
        // before the Reading uncheck, with the defaults Beep checked and Timeout 5.
        Find<System.Windows.Forms.Button>(form, b => b.Text == "&Cancel").PerformClick();
        Application.DoEvents();
        Assert.False(form.OkClosing());
        Assert.Equal(before, form.GetStrConfig());
        Assert.Equal("True", Element(before, "Beep").GetAttribute("strChecked"));
        Assert.Equal("5", Element(before, "Timeout (s)").GetAttribute("strValue"));
    }

    [Fact]
    public void APreviousConfigurationIsValidatedAndApplied()
    {
        // The saved configuration has Symbologies and its child unchecked and Suffix set to "#".
        frmMain first = Open();
        first.Show();
        Node(first, "Symbologies").Checked = false;
        Find<TreeView>(first).SelectedNode = Node(first, "Suffix");
        Find<TextBox>(first).Text = "#";
        string saved = Ok(first);

        // Applying it to a fresh form restores checks and editor text; Output stays checked, so an
        // unchecked child does not clear its parent.
        using (frmMain form = Open(saved))
        {
            Assert.True(form.validateConfigurationString(saved));
            Assert.False(Node(form, "EAN-13").Checked);
            Assert.False(Node(form, "Symbologies").Checked);
            Assert.True(Node(form, "Output").Checked);
            Find<TreeView>(form).SelectedNode = Node(form, "Suffix");
            Assert.Equal("#", Find<TextBox>(form).Text);
        }

        // An unchecked root also survives a save and reload.
        frmMain unchecking = Open();
        Node(unchecking, "Scanner").Checked = false;
        using (frmMain form = Open(Ok(unchecking)))
        {
            Assert.False(Node(form, "Scanner").Checked);
            Assert.Equal("False", Element(Ok(form), "Scanner").GetAttribute("strChecked"));
        }

        // Element returns a node of a fresh document, so editing it and taking
        // OwnerDocument.OuterXml gives a changed copy of the saved configuration.
        XmlElement timeout = Element(saved, "Timeout (s)");
        timeout.SetAttribute("strValue", "-3");
        timeout.SetAttribute("strValueNum", "-3");
        // The minimum is lowered to 0 in the description, so the saved -3 is shown as 0 and
        // written back as 0, which means values are clamped into the described range.
        frmMain clamped = new frmMain(Description.Replace("MIN=\"1\"", "MIN=\"0\""), "scanner.xml", null);
        clamped.SetStrConfig(timeout.OwnerDocument.OuterXml);
        clamped.Show();
        Find<TreeView>(clamped).SelectedNode = Node(clamped, "Timeout (s)");
        Assert.Equal(0, Find<NumericUpDown>(clamped).Value);
        Assert.Equal("0", Element(Ok(clamped), "Timeout (s)").GetAttribute("strValueNum"));

        // The last element is unknown: what came before it is undone by the default.
        string unknown = saved.Replace("strId=\"5\"", "strId=\"99\"");
        // An unknown strId and unclosed XML both fail validation.
        Assert.False(first.validateConfigurationString(unknown));
        Assert.False(first.validateConfigurationString("<ROOT"));
        using (frmMain form = Open(unknown))
        {
            Assert.All(All(Find<TreeView>(form).Nodes[0]), n => Assert.True(n.Checked));
            // Suffix is back to "]" from the description instead of the saved "#", and cancelling
            // keeps that default in GetStrConfig.
            Assert.Equal("]", ((Parameter)Node(form, "Suffix").Tag).Value);
            Find<System.Windows.Forms.Button>(form, b => b.Text == "&Cancel").PerformClick();
            Application.DoEvents();
            Assert.Equal("]", Element(form.GetStrConfig(), "Suffix").GetAttribute("strValue"));
        }
    }

    [Fact]
    public void HiddenIdsAreNeitherShownNorApplied()
    {
        frmMain first = Open();
        Node(first, "Suffix").Checked = false;
        string saved = Ok(first);
        // Ids 4 and 5 hide Suffix and EAN-13. A saved configuration that still mentions them
        // validates, but they are neither shown nor written on OK.
        using (frmMain form = Open(saved, 4, 5))
        {
            Assert.DoesNotContain(All(Find<TreeView>(form).Nodes[0]), n => n.Text == "Suffix" || n.Text == "EAN-13");
            Assert.True(form.validateConfigurationString(saved));
            Assert.Null(Element(Ok(form), "Suffix"));
        }
    }

    [Fact]
    public void AnUnknownTypeOrBadXmlIsNotValid()
    {
        // An unknown parameter type throws a plain Exception whose message starts with "XML Setup
        // Not Valid"; malformed XML instead surfaces as an XmlException from the parser.
        Exception e = Assert.Throws<Exception>(() => new frmMain(Description.Replace("\"STRING\"", "\"COLOUR\""), "", null));
        Assert.StartsWith("XML Setup Not Valid", e.Message);
        Assert.ThrowsAny<XmlException>(() => new frmMain("<SCANNER NAME=\"x\">", "", null));
    }
}
