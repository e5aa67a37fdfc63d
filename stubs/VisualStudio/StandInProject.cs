// Stands in for the project that Visual Studio creates from a template: the members of EnvDTE's
// project model that the BranoTix wizard calls do the real work, every other member throws.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using EnvDTE;

namespace VisualStudio {
  public class StandInProject : Project {
    public string fullName;
    public StandInProjectItems items = new StandInProjectItems();
    public StandInConfigurationManager configurationManager = new StandInConfigurationManager();

    public string FullName { get { return fullName; } }
    public ProjectItems ProjectItems { get { return items; } }
    public ConfigurationManager ConfigurationManager { get { return configurationManager; } }

    public void SaveAs(string NewFileName) { throw new NotImplementedException(); }
    public void Save(string FileName = "") { throw new NotImplementedException(); }
    public void Delete() { throw new NotImplementedException(); }
    public string Name { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
    public string FileName { get { throw new NotImplementedException(); } }
    public bool IsDirty { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
    public Projects Collection { get { throw new NotImplementedException(); } }
    public DTE DTE { get { throw new NotImplementedException(); } }
    public string Kind { get { throw new NotImplementedException(); } }
    public Properties Properties { get { throw new NotImplementedException(); } }
    public string UniqueName { get { throw new NotImplementedException(); } }
    public object Object { get { throw new NotImplementedException(); } }
    public object get_Extender(string ExtenderName) { throw new NotImplementedException(); }
    public object ExtenderNames { get { throw new NotImplementedException(); } }
    public string ExtenderCATID { get { throw new NotImplementedException(); } }
    public bool Saved { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
    public Globals Globals { get { throw new NotImplementedException(); } }
    public ProjectItem ParentProjectItem { get { throw new NotImplementedException(); } }
    public CodeModel CodeModel { get { throw new NotImplementedException(); } }
  }

  public class StandInProjectItems : ProjectItems {
    public List<StandInProjectItem> items = new List<StandInProjectItem>();

    public ProjectItem AddFromFile(string FileName) {
      // Visual Studio adds only a file that is on disk
      if (!File.Exists(FileName)) {
        throw new FileNotFoundException("The file to add is not on disk: " + FileName, FileName);
      }
      // Visual Studio also records the file in the project file; this stub changes nothing on disk
      // and only keeps the file name in a list.
      StandInProjectItem item = new StandInProjectItem() { name = Path.GetFileName(FileName) };
      items.Add(item);
      return item;
    }

    public ProjectItem Item(object index) { throw new NotImplementedException(); }
    public IEnumerator GetEnumerator() { throw new NotImplementedException(); }
    public ProjectItem AddFromTemplate(string FileName, string Name) { throw new NotImplementedException(); }
    public ProjectItem AddFromDirectory(string Directory) { throw new NotImplementedException(); }
    public ProjectItem AddFolder(string Name, string Kind = "") { throw new NotImplementedException(); }
    public ProjectItem AddFromFileCopy(string FilePath) { throw new NotImplementedException(); }
    public object Parent { get { throw new NotImplementedException(); } }
    public int Count { get { throw new NotImplementedException(); } }
    public DTE DTE { get { throw new NotImplementedException(); } }
    public string Kind { get { throw new NotImplementedException(); } }
    public Project ContainingProject { get { throw new NotImplementedException(); } }
  }

  public class StandInProjectItem : ProjectItem {
    public string name;
    public StandInProjectItems items = new StandInProjectItems();

    public ProjectItems ProjectItems { get { return items; } }

    public bool SaveAs(string NewFileName) { throw new NotImplementedException(); }
    public Window Open(string ViewKind = "") { throw new NotImplementedException(); }
    public void Remove() { throw new NotImplementedException(); }
    public void ExpandView() { throw new NotImplementedException(); }
    public void Save(string FileName = "") { throw new NotImplementedException(); }
    public void Delete() { throw new NotImplementedException(); }
    public bool IsDirty { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
    public string get_FileNames(short index) { throw new NotImplementedException(); }
    public short FileCount { get { throw new NotImplementedException(); } }
    public string Name { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
    public ProjectItems Collection { get { throw new NotImplementedException(); } }
    public Properties Properties { get { throw new NotImplementedException(); } }
    public DTE DTE { get { throw new NotImplementedException(); } }
    public string Kind { get { throw new NotImplementedException(); } }
    public bool get_IsOpen(string ViewKind = "") { throw new NotImplementedException(); }
    public object Object { get { throw new NotImplementedException(); } }
    public object get_Extender(string ExtenderName) { throw new NotImplementedException(); }
    public object ExtenderNames { get { throw new NotImplementedException(); } }
    public string ExtenderCATID { get { throw new NotImplementedException(); } }
    public bool Saved { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
    public ConfigurationManager ConfigurationManager { get { throw new NotImplementedException(); } }
    public FileCodeModel FileCodeModel { get { throw new NotImplementedException(); } }
    public Document Document { get { throw new NotImplementedException(); } }
    public Project SubProject { get { throw new NotImplementedException(); } }
    public Project ContainingProject { get { throw new NotImplementedException(); } }
  }

  public class StandInConfigurationManager : ConfigurationManager {
    public StandInConfiguration activeConfiguration = new StandInConfiguration();

    /// <summary>
    /// Visual Studio returns the configuration selected in the solution, such as Debug, out of
    /// several; this stub has just one, whose properties start empty.
    /// </summary>
    public Configuration ActiveConfiguration { get { return activeConfiguration; } }

    public IEnumerator GetEnumerator() { throw new NotImplementedException(); }
    public Configuration Item(object index, string Platform = "") { throw new NotImplementedException(); }
    public Configurations ConfigurationRow(string Name) { throw new NotImplementedException(); }
    public Configurations AddConfigurationRow(string NewName, string ExistingName, bool Propagate) { throw new NotImplementedException(); }
    public void DeleteConfigurationRow(string Name) { throw new NotImplementedException(); }
    public Configurations Platform(string Name) { throw new NotImplementedException(); }
    public Configurations AddPlatform(string NewName, string ExistingName, bool Propagate) { throw new NotImplementedException(); }
    public void DeletePlatform(string Name) { throw new NotImplementedException(); }
    public DTE DTE { get { throw new NotImplementedException(); } }
    public object Parent { get { throw new NotImplementedException(); } }
    public int Count { get { throw new NotImplementedException(); } }
    public object ConfigurationRowNames { get { throw new NotImplementedException(); } }
    public object PlatformNames { get { throw new NotImplementedException(); } }
    public object SupportedPlatforms { get { throw new NotImplementedException(); } }
  }

  public class StandInConfiguration : Configuration {
    public StandInProperties properties = new StandInProperties();

    public Properties Properties { get { return properties; } }

    public DTE DTE { get { throw new NotImplementedException(); } }
    public ConfigurationManager Collection { get { throw new NotImplementedException(); } }
    public string ConfigurationName { get { throw new NotImplementedException(); } }
    public string PlatformName { get { throw new NotImplementedException(); } }
    public vsConfigurationType Type { get { throw new NotImplementedException(); } }
    public object Owner { get { throw new NotImplementedException(); } }
    public bool IsBuildable { get { throw new NotImplementedException(); } }
    public bool IsRunable { get { throw new NotImplementedException(); } }
    public bool IsDeployable { get { throw new NotImplementedException(); } }
    public object Object { get { throw new NotImplementedException(); } }
    public object get_Extender(string ExtenderName) { throw new NotImplementedException(); }
    public object ExtenderNames { get { throw new NotImplementedException(); } }
    public string ExtenderCATID { get { throw new NotImplementedException(); } }
    public OutputGroups OutputGroups { get { throw new NotImplementedException(); } }
  }

  public class StandInProperties : Properties {
    public List<StandInProperty> properties = new List<StandInProperty>();

    public Property Item(object index) {
      // The property of that name, made on first use
      StandInProperty property = properties.Find(p => p.name == (string) index);
      if (property == null) {
        property = new StandInProperty() { name = (string) index };
        properties.Add(property);
      }
      return property;
    }

    public IEnumerator GetEnumerator() { throw new NotImplementedException(); }
    public object Application { get { throw new NotImplementedException(); } }
    public object Parent { get { throw new NotImplementedException(); } }
    public int Count { get { throw new NotImplementedException(); } }
    public DTE DTE { get { throw new NotImplementedException(); } }
  }

  public class StandInProperty : Property {
    public string name;
    public object value;

    public object Value { get { return value; } set { this.value = value; } }

    public void let_Value(object lppvReturn) { throw new NotImplementedException(); }

    public object get_IndexedValue(object Index1, object Index2 = null, object Index3 = null, object Index4 = null) { throw new NotImplementedException(); }
    public void set_IndexedValue(object Index1, object Index2 = null, object Index3 = null, object Index4 = null, object Val = null) { throw new NotImplementedException(); }
    public short NumIndices { get { throw new NotImplementedException(); } }
    public object Application { get { throw new NotImplementedException(); } }
    public Properties Parent { get { throw new NotImplementedException(); } }
    public string Name { get { throw new NotImplementedException(); } }
    public Properties Collection { get { throw new NotImplementedException(); } }
    public object Object { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
    public DTE DTE { get { throw new NotImplementedException(); } }
  }
}
