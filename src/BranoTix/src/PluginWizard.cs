/*
 * Connects a Visual Studio project template to the plug-in code generator. Visual Studio calls
 * RunStarted first, which copies the template's replacement values into a new generator and its
 * parameter set. It then calls ProjectFinishedGenerating, which writes each generated file next to
 * the project file, adds it to the project and points debugging at the configured program. The
 * three fields carry state from the first call to the second, so RunStarted must run before
 * ProjectFinishedGenerating.
 */
using System.Collections.Generic;
using System.IO;
using EnvDTE;
using Microsoft.VisualStudio.TemplateWizard;

namespace BranoTix {
  public class PluginWizard : IWizard {
    /// <summary>
    /// Set in RunStarted and read in ProjectFinishedGenerating; they stay null until RunStarted has
    /// run.
    /// </summary>
    private PluginClass pluginClass;
    private PluginClass.CreateContentParameters parameters;
    /// <summary>
    /// The program started when the new project is debugged; it stays null when the template gives
    /// no $directorPath$ value, and that null is then written as StartProgram.
    /// </summary>
    private string directorPath;

    public void RunStarted(object automationObject, Dictionary<string, string> replacementsDictionary, WizardRunKind runKind, object[] customParams) {
      // A fresh generator and parameter set on each run, so no value from an earlier run carries
      // over.
      pluginClass = new PluginClass();
      parameters = new PluginClass.CreateContentParameters();

      // Template parameters; an absent one leaves its field as it is
      ReadParameter(replacementsDictionary, "$safeprojectname$", ref pluginClass.projectName);
      // The bool and int overloads parse the text, so a value such as yes throws FormatException
      // and stops the wizard before any file is written.
      ReadParameter(replacementsDictionary, "$visualBasic$", ref parameters.visualBasic);
      ReadParameter(replacementsDictionary, "$extendsShotbox$", ref parameters.extendsShotbox);
      ReadParameter(replacementsDictionary, "$providesShortcuts$", ref parameters.providesShortcuts);
      ReadParameter(replacementsDictionary, "$providesMacros$", ref parameters.providesMacros);
      ReadParameter(replacementsDictionary, "$configurationLoadSave$", ref parameters.configurationLoadSave);
      ReadParameter(replacementsDictionary, "$configurationDialog$", ref parameters.configurationDialog);
      ReadParameter(replacementsDictionary, "$channelRules$", ref parameters.channelRules);
      // For example "2" gives two window types, and the generator then makes WindowType1 and
      // WindowType2.
      ReadParameter(replacementsDictionary, "$windowTypeCount$", ref parameters.windowTypeCount);
      ReadParameter(replacementsDictionary, "$displayName$", ref parameters.displayName);
      ReadParameter(replacementsDictionary, "$description$", ref parameters.description);
      ReadParameter(replacementsDictionary, "$directorPath$", ref directorPath);
    }

    public void ProjectFinishedGenerating(Project project) {
      // For a project file at Projects\MyPlugin\MyPlugin.csproj, the generated files go into
      // Projects\MyPlugin.
      string folder = Path.GetDirectoryName(project.FullName);

      // Write each file into the project's folder and add it, its children under it
      for (PluginClass.CodeContent content = pluginClass.CreateContent(parameters); content != null; content = content.next) {
        // The file is written before AddFromFile, which needs it on disk. The returned item is
        // stored on the content so that its children can be added beneath it, which nests
        // WindowType1.xaml.cs under WindowType1.xaml.
        content.parentProjectItem = project.ProjectItems.AddFromFile(WriteFile(folder, content));
        foreach (PluginClass.CodeContent child in content.children) {
          content.parentProjectItem.ProjectItems.AddFromFile(WriteFile(folder, child));
        }
      }

      // Debugging the new project starts Director with the plug-in
      Properties properties = project.ConfigurationManager.ActiveConfiguration.Properties;
      // Only the active configuration gets these settings; the project's other configurations keep
      // their own start action.
      properties.Item("StartAction").Value = prjStartAction.prjStartActionProgram;
      properties.Item("StartProgram").Value = directorPath;
    }

    public void BeforeOpeningFile(ProjectItem projectItem) {
    }

    public void ProjectItemFinishedGenerating(ProjectItem projectItem) {
    }

    public void RunFinished() {
    }

    /// <summary>
    /// Keeps every file that the template itself lists; the generated files are added separately in
    /// ProjectFinishedGenerating.
    /// </summary>
    public bool ShouldAddProjectItem(string filePath) {
      return true;
    }

    /// <summary>
    /// Overwrites a file of the same name, and returns the full path that AddFromFile needs.
    /// </summary>
    private static string WriteFile(string folder, PluginClass.CodeContent content) {
      string path = Path.Combine(folder, content.fileName);
      File.WriteAllText(path, content.code);
      return path;
    }

    /// <summary>
    /// Returns whether the key is present, so an absent key leaves the caller's field and its
    /// default untouched; the typed overloads parse only values that are present.
    /// </summary>
    private static bool ReadParameter(Dictionary<string, string> replacements, string key, ref string field) {
      string value;
      if (!replacements.TryGetValue(key, out value)) {
        return false;
      }
      field = value;
      return true;
    }

    private static void ReadParameter(Dictionary<string, string> replacements, string key, ref bool field) {
      string value = null;
      if (ReadParameter(replacements, key, ref value)) {
        // bool.Parse accepts True or False in any letter case, with surrounding spaces trimmed;
        // any other text throws FormatException.
        field = bool.Parse(value);
      }
    }

    private static void ReadParameter(Dictionary<string, string> replacements, string key, ref int field) {
      string value = null;
      if (ReadParameter(replacements, key, ref value)) {
        // int.Parse uses the current culture: text such as two or 2.5 throws FormatException, and
        // a number outside the int range throws OverflowException.
        field = int.Parse(value);
      }
    }
  }
}
