// Stands in for Visual Studio creating a new Director plug-in project from the BranoTix template:
// dotnet run --project stubs/VisualStudio -- FOLDER NAME [option=value ...]
using System;
using System.Collections.Generic;
using System.IO;
using BranoTix;
using Microsoft.VisualStudio.TemplateWizard;

namespace VisualStudio {
  public class Program {
    public static int Main(string[] args) {
      if (args.Length < 2) {
        Console.Error.WriteLine("usage: FOLDER NAME [option=value ...]");
        return 1;
      }

      // The template's replacements, as Visual Studio builds them
      Dictionary<string, string> replacements = new Dictionary<string, string>();
      replacements["$safeprojectname$"] = args[1];
      for (int i = 2; i < args.Length; i++) {
        string[] option = args[i].Split('=', 2);
        replacements["$" + option[0] + "$"] = option[1];
      }

      Directory.CreateDirectory(args[0]);
      string visualBasic;
      replacements.TryGetValue("$visualBasic$", out visualBasic);
      string extension = string.Equals(visualBasic, "true", StringComparison.OrdinalIgnoreCase) ? ".vbproj" : ".csproj";
      StandInProject project = new StandInProject() { fullName = Path.Combine(args[0], args[1] + extension) };

      try {
        PluginWizard wizard = new PluginWizard();
        // Visual Studio passes its DTE object here and also calls ShouldAddProjectItem,
        // ProjectItemFinishedGenerating and BeforeOpeningFile; this stub passes null and calls
        // only these three methods.
        wizard.RunStarted(null, replacements, WizardRunKind.AsNewProject, new object[0]);
        wizard.ProjectFinishedGenerating(project);
        wizard.RunFinished();
      } catch (Exception e) {
        Console.Error.WriteLine(e.Message);
        return 1;
      }

      Console.WriteLine(project.fullName);
      PrintItems(project.items, "  ");
      foreach (StandInProperty property in project.configurationManager.activeConfiguration.properties.properties) {
        Console.WriteLine(property.name + " = " + property.value);
      }
      return 0;
    }

    private static void PrintItems(StandInProjectItems items, string indent) {
      foreach (StandInProjectItem item in items.items) {
        Console.WriteLine(indent + item.name);
        PrintItems(item.items, indent + "  ");
      }
    }
  }
}
