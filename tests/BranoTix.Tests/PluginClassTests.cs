/*
 * Tests the plug-in code generator by walking the linked list that CreateContent returns and
 * checking file names, nesting, syntax and key lines of the generated Plugin source. Each test
 * builds a fresh generator with a project name, and the helper keeps the list in the generator's
 * order, so assertions can pick files by position. C# output is parsed with Roslyn's C# parser and
 * Visual Basic output with its Visual Basic parser, and any diagnostic fails the test. The option
 * test pins down how options depend on each other.
 */
using System.Collections.Generic;
using System.Linq;
using BranoTix;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.VisualBasic;
using Xunit;

namespace BranoTix.Tests {
  public class PluginClassTests {
    /// <summary>
    /// Turns on every option, with two window types, so one run produces the largest set of files;
    /// the two callers differ only in language.
    /// </summary>
    private static PluginClass.CreateContentParameters EveryOption(bool visualBasic) {
      return new PluginClass.CreateContentParameters() {
        visualBasic = visualBasic, extendsShotbox = true, providesShortcuts = true, providesMacros = true,
        configurationLoadSave = true, configurationDialog = true, channelRules = true, windowTypeCount = 2,
        displayName = "My Display Name", description = "My description"
      };
    }

    /// <summary>
    /// Follows next from the head until it reaches null, keeping the generator's order; children
    /// stay on their parent and are not flattened into the list.
    /// </summary>
    private static List<PluginClass.CodeContent> CreateFiles(string projectName, PluginClass.CreateContentParameters parameters) {
      List<PluginClass.CodeContent> files = new List<PluginClass.CodeContent>();
      for (PluginClass.CodeContent content = new PluginClass() { projectName = projectName }.CreateContent(parameters); content != null; content = content.next) {
        files.Add(content);
      }
      return files;
    }

    [Fact]
    public void CSharpWithEveryOption() {
      List<PluginClass.CodeContent> files = CreateFiles("MyPlugin", EveryOption(false));

      // With two window types the order is WindowType2, WindowType1, Plugin, ConfigurationDialog,
      // with the higher window number first, so files[2] below is the Plugin file.
      Assert.Equal(new[] { "WindowType2.xaml", "WindowType1.xaml", "Plugin.cs", "ConfigurationDialog.xaml" }, files.Select(f => f.fileName));
      foreach (PluginClass.CodeContent xaml in files.Where(f => f.fileName.EndsWith(".xaml"))) {
        Assert.Equal(xaml.fileName + ".cs", Assert.Single(xaml.children).fileName);
      }
      // Checks every C# file, top-level or code-behind child; the xaml files are left out because
      // the C# parser cannot read them.
      foreach (PluginClass.CodeContent cs in files.Concat(files.SelectMany(f => f.children)).Where(f => f.fileName.EndsWith(".cs"))) {
        // Syntax-tree diagnostics report only syntax errors, because no compilation is built, so
        // types that cannot be resolved, such as IPlugin, still pass.
        Assert.Empty(CSharpSyntaxTree.ParseText(cs.code).GetDiagnostics());
      }

      string plugin = files[2].code;
      Assert.Contains("public class Plugin : IPlugin, IDisposable, IWindowProvider, IConfigurablePlugin, IShotboxExtender, IChannelRuleProvider", plugin);
      Assert.Contains("[ExportMetadata(\"Name\", \"MyPlugin\")]", plugin);
      Assert.Contains("[ExportMetadata(\"DisplayName\", \"My Display Name\")]", plugin);
      Assert.Contains("[ExportMetadata(\"Description\", \"My description\")]", plugin);
      // Window descriptors are numbered from 1: id windowTypeN, display name Type N, and a
      // description that names the project.
      Assert.Contains("new PluginWindowDescriptor(\"windowType1\", \"Type 1\", \"Type 1 of MyPlugin\", typeof(WindowType1))", plugin);
      Assert.Contains("new PluginWindowDescriptor(\"windowType2\", \"Type 2\", \"Type 2 of MyPlugin\", typeof(WindowType2))", plugin);
      // The macro's key gestures are an initialized array, not an array size
      Assert.Matches(@"new System\.Windows\.Input\.KeyGesture\[\] \{\s+new System\.Windows\.Input\.KeyGesture\(Key\.M, \(ModifierKeys\.Control \| ModifierKeys\.Shift\)\)\}\);", plugin);
    }

    [Fact]
    public void VisualBasicWithEveryOption() {
      List<PluginClass.CodeContent> files = CreateFiles("MyPlugin", EveryOption(true));
      List<PluginClass.CodeContent> codeBehind = files.SelectMany(f => f.children).ToList();

      // Code-behind files end in .xaml.vb and come in the same window-first order as in the C#
      // test.
      Assert.Equal(new[] { "WindowType2.xaml.vb", "WindowType1.xaml.vb", "ConfigurationDialog.xaml.vb" }, codeBehind.Select(f => f.fileName));
      // Append adds the Plugin file so that it is parsed along with the code-behind files; the
      // xaml parents are left out because they are not Visual Basic.
      foreach (PluginClass.CodeContent vb in codeBehind.Append(files[2])) {
        Assert.Empty(VisualBasicSyntaxTree.ParseText(vb.code).GetDiagnostics());
      }

      string plugin = files[2].code;
      Assert.Equal("Plugin.vb", files[2].fileName);
      Assert.Contains("Inherits Object", plugin);
      Assert.Contains("Implements IPlugin, IDisposable, IWindowProvider, IConfigurablePlugin, IShotboxExtender, IChannelRuleProvider", plugin);
      foreach (PluginClass.CodeContent vb in codeBehind) {
        Assert.Contains("Inherits System.Windows.Controls.UserControl", vb.code);
      }
      // The macro's key gestures are an initialized array, not an array size
      Assert.Contains("New System.Windows.Input.KeyGesture() {New System.Windows.Input.KeyGesture(Key.M, (ModifierKeys.Control Or ModifierKeys.Shift))}", plugin);
    }

    [Fact]
    public void OptionRules() {
      // No option at all: a plain plugin that disposes its own resources
      PluginClass.CodeContent plain = Assert.Single(CreateFiles("MyPlugin", new PluginClass.CreateContentParameters()));
      Assert.Equal("Plugin.cs", plain.fileName);
      // Appending NewLine makes sure the base list ends after IDisposable, so no other interface
      // follows it.
      Assert.Contains("public class Plugin : IPlugin, IDisposable" + System.Environment.NewLine, plain.code);
      Assert.Contains("dispose all unmanaged resources here", plain.code);

      // A dialog needs configuration load/save
      PluginClass.CodeContent dialogOnly = Assert.Single(CreateFiles("MyPlugin", new PluginClass.CreateContentParameters() { configurationDialog = true }));
      // With only the dialog option set, no dialog file and no configuration interface are made,
      // so the dialog option has no effect unless load/save is also on.
      Assert.Empty(dialogOnly.children);
      Assert.DoesNotContain("IConfigurablePlugin", dialogOnly.code);

      // Load/save without a dialog returns none
      PluginClass.CodeContent loadSaveOnly = Assert.Single(CreateFiles("MyPlugin", new PluginClass.CreateContentParameters() { configurationLoadSave = true }));
      Assert.Contains("IConfigurablePlugin", loadSaveOnly.code);
      Assert.Contains("return default(IPluginConfigurationDialog);", loadSaveOnly.code);

      // The shortcut identifier leaves out the spaces of the project name
      PluginClass.CodeContent shortcuts = Assert.Single(CreateFiles("My Plugin", new PluginClass.CreateContentParameters() { providesShortcuts = true }));
      Assert.Contains("\"MyPlugin.LogMessage\"", shortcuts.code);
    }
  }
}
