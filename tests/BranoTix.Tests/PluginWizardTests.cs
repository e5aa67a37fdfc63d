using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BranoTix;
using Microsoft.VisualStudio.TemplateWizard;
using VisualStudio;
using Xunit;

namespace BranoTix.Tests {
  public class PluginWizardTests {
    [Fact]
    public void WizardWritesAndAddsTheProjectFiles() {
      // A new GUID folder under the temp path keeps separate runs apart; the finally block deletes
      // it with all generated files even when an assertion fails.
      string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
      Directory.CreateDirectory(folder);
      try {
        // Only these keys are given, so visualBasic keeps its default and the output is C#.
        Dictionary<string, string> replacements = new Dictionary<string, string>() {
          { "$safeprojectname$", "MyPlugin" }, { "$providesMacros$", "true" }, { "$configurationLoadSave$", "true" },
          { "$configurationDialog$", "true" }, { "$windowTypeCount$", "2" }, { "$directorPath$", "Director.exe" }
        };
        // The wizard writes its files into the folder of this path, taken from the project's
        // FullName.
        StandInProject project = new StandInProject() { fullName = Path.Combine(folder, "MyPlugin.csproj") };

        PluginWizard wizard = new PluginWizard();
        wizard.RunStarted(null, replacements, WizardRunKind.AsNewProject, new object[0]);
        wizard.ProjectFinishedGenerating(project);
        wizard.RunFinished();

        // Ordinal sorting makes the expected list independent of the order in which the file
        // system returns names.
        Assert.Equal(new[] { "ConfigurationDialog.xaml", "ConfigurationDialog.xaml.cs", "Plugin.cs", "WindowType1.xaml", "WindowType1.xaml.cs", "WindowType2.xaml", "WindowType2.xaml.cs" },
          Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal));
        Assert.Contains("namespace MyPlugin", File.ReadAllText(Path.Combine(folder, "Plugin.cs")));
        // Items keep the order in which the wizard added them, which is the generator's list
        // order, unlike the sorted listing from disk above.
        Assert.Equal(new[] { "WindowType2.xaml", "WindowType1.xaml", "Plugin.cs", "ConfigurationDialog.xaml" }, project.items.items.Select(i => i.name));
        foreach (StandInProjectItem item in project.items.items.Where(i => i.name.EndsWith(".xaml"))) {
          Assert.Equal(item.name + ".cs", Assert.Single(item.items.items).name);
        }

        List<StandInProperty> properties = project.configurationManager.activeConfiguration.properties.properties;
        Assert.Equal(prjStartAction.prjStartActionProgram, properties.Single(p => p.name == "StartAction").value);
        Assert.Equal("Director.exe", properties.Single(p => p.name == "StartProgram").value);
      } finally {
        Directory.Delete(folder, true);
      }
    }

    [Fact]
    public void WizardEndsOnAValueThatIsNoBoolOrNumber() {
      // bool.Parse accepts only true or false, and int.Parse accepts only a number, so yes and two
      // both throw.
      Assert.Throws<FormatException>(() => new PluginWizard().RunStarted(null, new Dictionary<string, string>() { { "$visualBasic$", "yes" } }, WizardRunKind.AsNewProject, new object[0]));
      Assert.Throws<FormatException>(() => new PluginWizard().RunStarted(null, new Dictionary<string, string>() { { "$windowTypeCount$", "two" } }, WizardRunKind.AsNewProject, new object[0]));
    }
  }
}
