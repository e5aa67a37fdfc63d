using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using Microsoft.CSharp;
using Microsoft.VisualStudio.Shell;

namespace BranoTix {
  public class PluginClass {
    public class CreateContentParameters {
      public bool visualBasic;
      public bool extendsShotbox;
      public bool providesShortcuts;
      public bool providesMacros;
      public bool configurationLoadSave;
      public bool configurationDialog;
      public bool channelRules;
      public int windowTypeCount;

      public string displayName;
      public string description;
    };

    public class CodeContent {
      public PluginClass.CodeContent next;
      public EnvDTE.ProjectItem parentProjectItem;
      public string fileName = "";
      public string code = "";
      public List<PluginClass.CodeContent> children = new List<PluginClass.CodeContent>();
    };

    public string projectName = "projectName";

    public string pluginDisplayName = "pluginDisplayName";
    public string pluginDescription = "pluginDescription";

    public string configurationDialogTypename;

    public bool purePlugin;

    public bool interfaceIPlugin
    {
      get { return purePlugin || interfaceIWindowProvider || interfaceIConfigurablePlugin || interfaceIShotboxExtender || interfaceIChannelRuleProvider; }
      set { purePlugin = value; }
    }
    public bool interfaceIDisposable
    {
      get { return interfaceIPlugin || interfaceIPluginWindow; }
    }
    public bool interfaceIPluginConfigurationDialog;
    public bool interfaceIPluginWindow;
    public bool interfaceIShotboxExtender;
    public bool interfaceIConfigurablePlugin;
    public bool interfaceIWindowProvider;
    public bool interfaceIChannelRuleProvider;

    public CodeTypeDeclaration CreatePluginClass(CreateContentParameters parameters) {
      // Class declaration
      CodeTypeDeclaration pluginClass = new CodeTypeDeclaration("Plugin");
      if (parameters.visualBasic) {
        pluginClass.BaseTypes.Add(new CodeTypeReference(typeof(object)));
      }

      if (interfaceIPlugin) {
        // [Export(typeof(IPlugin))]
        pluginClass.CustomAttributes.AddRange(new CodeAttributeDeclaration[] {
          new CodeAttributeDeclaration("Export",
            new CodeAttributeArgument(new CodeTypeOfExpression("IPlugin"))
          ),
          // Director Plugin Meta information
          new CodeAttributeDeclaration("ExportMetadata",
            new CodeAttributeArgument(new CodePrimitiveExpression("Name")),
            new CodeAttributeArgument(new CodePrimitiveExpression(projectName))),
            new CodeAttributeDeclaration("ExportMetadata",
            new CodeAttributeArgument(new CodePrimitiveExpression("DisplayName")),
            new CodeAttributeArgument(new CodePrimitiveExpression(pluginDisplayName))),
            new CodeAttributeDeclaration("ExportMetadata",
            new CodeAttributeArgument(new CodePrimitiveExpression("Description")),
            new CodeAttributeArgument(new CodePrimitiveExpression(pluginDescription)))
        });
      }

      if (interfaceIPlugin) {
        string interfaceIPlugin = "IPlugin";
        // Base class and interface implementation
        pluginClass.BaseTypes.Add(interfaceIPlugin);

        // Method "Initialize"
        CodeMemberMethod m = new CodeMemberMethod();
        pluginClass.Members.Add(m);
        m.ImplementationTypes.Add(interfaceIPlugin);
        m.Attributes = MemberAttributes.Public | MemberAttributes.Final;
        m.Name = "Initialize";
        m.Parameters.Add(new CodeParameterDeclarationExpression("IDirectorApplication", "application"));

        // Comment
        m.Comments.Add(new CodeCommentStatement(@"<summary>
 Implementation for interface IPlugin.
 This method should execute all code that has to run before the plug-in is used.
 </summary>
 <remarks>
 For example, a plug-in that is hosted inside a dockable window will have this called
 right before the docking window is created.
 </remarks>
 <param name=""application"">A plug-in uses this interface to get access to Director functionality.</param>", true));

        // Comment
        m.Statements.Add(new CodeCommentStatement("store access object to director"));
        // this._application = application;
        m.Statements.Add(new CodeAssignStatement(new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "_application"), new CodeVariableReferenceExpression("application")));


        if (interfaceIShotboxExtender) {
          // Empty line
          m.Statements.Add(new CodeSnippetStatement());
          // Comment
          m.Statements.Add(new CodeCommentStatement("load all image resources needed for the shotbox extension"));
          for (int i = 1; i < 4; i++) {
            m.Statements.Add(new CodeAssignStatement(
              new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "image" + i.ToString()),
                new CodeObjectCreateExpression(
                  new CodeTypeReference("BitmapImage"),
                  new CodeObjectCreateExpression(
                    new CodeTypeReference("Uri"),
                    new CodePrimitiveExpression("pack://application:,,,/" + projectName + ";component/images/" + i.ToString() + ".png")
                  )
              )
            ));
          }
        }

        if (interfaceIChannelRuleProvider) {
          // Empty line
          m.Statements.Add(new CodeSnippetStatement());
          // Comment
          m.Statements.Add(new CodeCommentStatement("setup condition and action lists"));

          /*
          this._conditions = new List<IChannelRuleCondition>();
          this._conditions.Add(new ConditionExample());
          */
          m.Statements.Add(new CodeAssignStatement(
            new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "_conditions"),
            new CodeObjectCreateExpression(
              new CodeTypeReference("List", new CodeTypeReference("IChannelRuleCondition")))));
          m.Statements.Add(new CodeMethodInvokeExpression(
            new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "_conditions"), "Add"),
            new CodeExpression[] { new CodeObjectCreateExpression(new CodeTypeReference("ConditionExample"))
            }));

          /*
          this._actions = new List<IChannelRuleAction>();
          this._actions.Add(new ActionExample());
          */
          m.Statements.Add(new CodeAssignStatement(
            new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "_actions"),
            new CodeObjectCreateExpression(
              new CodeTypeReference("List", new CodeTypeReference("IChannelRuleAction")))));
          m.Statements.Add(new CodeMethodInvokeExpression(
            new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "_actions"), "Add"),
            new CodeExpression[] { new CodeObjectCreateExpression(new CodeTypeReference("ActionExample"))
            }));

          // CLASS: IChannelRuleCondition::ConditionExample
          string interfaceClassConditionName = "IChannelRuleCondition";
          CodeTypeDeclaration conditionClass = new CodeTypeDeclaration();
          pluginClass.Members.Add(conditionClass);
          if (parameters.visualBasic) {
            conditionClass.BaseTypes.Add(new CodeTypeReference(typeof(object)));
          }
          conditionClass.BaseTypes.Add(interfaceClassConditionName);
          conditionClass.Name = "ConditionExample";
          conditionClass.Attributes = MemberAttributes.Public | MemberAttributes.Final;
          conditionClass.IsClass = true;

          CodeMemberProperty conditionArgumentTypeProperty = new CodeMemberProperty();
          conditionClass.Members.Add(conditionArgumentTypeProperty);
          conditionArgumentTypeProperty.ImplementationTypes.Add(interfaceClassConditionName);
          conditionArgumentTypeProperty.Attributes = MemberAttributes.Public | MemberAttributes.Final;
          conditionArgumentTypeProperty.Name = "ArgumentType";
          conditionArgumentTypeProperty.Type = new CodeTypeReference("ChannelRuleArgumentTypes");
          conditionArgumentTypeProperty.HasGet = true;
          conditionArgumentTypeProperty.GetStatements.Add(new CodeMethodReturnStatement(new CodeFieldReferenceExpression(new CodeTypeReferenceExpression("ChannelRuleArgumentTypes"), "None")));
          conditionArgumentTypeProperty.Comments.Add(new CodeCommentStatement(@"<summary>
 The type of argument that is supported for the condition.
 </summary>
 <remarks> Director will show an appropriate entry field in the channel rule editing dialog.</remarks>", true));

          CodeMemberProperty conditionDisplayNameProperty = new CodeMemberProperty();
          conditionClass.Members.Add(conditionDisplayNameProperty);
          conditionDisplayNameProperty.ImplementationTypes.Add(interfaceClassConditionName);
          conditionDisplayNameProperty.Attributes = MemberAttributes.Public | MemberAttributes.Final;
          conditionDisplayNameProperty.Name = "DisplayName";
          conditionDisplayNameProperty.Type = new CodeTypeReference(typeof(String));
          conditionDisplayNameProperty.HasGet = true;
          conditionDisplayNameProperty.GetStatements.Add(new CodeMethodReturnStatement(new CodePrimitiveExpression("Custom Condition 1")));
          conditionDisplayNameProperty.Comments.Add(new CodeCommentStatement(@"<summary>
 A short name describing the action, similar to the build-in ""block"", ""allow"" or ""replace"".
 </summary>", true));

          CodeMemberProperty conditionIdentifierNameProperty = new CodeMemberProperty();
          conditionClass.Members.Add(conditionIdentifierNameProperty);
          conditionIdentifierNameProperty.ImplementationTypes.Add(interfaceClassConditionName);
          conditionIdentifierNameProperty.Attributes = MemberAttributes.Public | MemberAttributes.Final;
          conditionIdentifierNameProperty.Name = "Identifier";
          conditionIdentifierNameProperty.Type = new CodeTypeReference(typeof(String));
          conditionIdentifierNameProperty.HasGet = true;
          conditionIdentifierNameProperty.GetStatements.Add(new CodeMethodReturnStatement(new CodePrimitiveExpression("condition1")));
          conditionIdentifierNameProperty.Comments.Add(new CodeCommentStatement(@"<summary>
 A non-localized string that is used to identify this condition when rules are serialized/deserialized.
 </summary>", true));

          CodeMemberMethod conditionMatchMethod = new CodeMemberMethod();
          conditionClass.Members.Add(conditionMatchMethod);
          conditionMatchMethod.ImplementationTypes.Add(interfaceClassConditionName);
          conditionMatchMethod.Attributes = MemberAttributes.Public | MemberAttributes.Final;
          conditionMatchMethod.Name = "Matches";
          conditionMatchMethod.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference("DirectorTemplateData"), "templateData"));
          conditionMatchMethod.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference(typeof(Object)), "argument"));
          conditionMatchMethod.ReturnType = new CodeTypeReference(typeof(bool));
          conditionMatchMethod.Statements.Add(new CodeCommentStatement("Return true if this condition matches for templateData. The argument is of the type request"));
          conditionMatchMethod.Statements.Add(new CodeCommentStatement("by the ArgumentType getter."));
          conditionMatchMethod.Statements.Add(new CodeMethodReturnStatement(new CodePrimitiveExpression(false)));
          conditionMatchMethod.Comments.Add(new CodeCommentStatement(@"<summary>
 Check if the rule's condition matches the cued data.
 </summary>
 <remarks>
 A condition must not modify the template data!
 </remarks>
 <param name=""templateData"">TemplateData that is currently being cued.</param>
 <param name=""argument"">An optional argument that the user can specify</param>
 <returns>True if the condition did match the content</returns>", true));

          conditionClass.Comments.Add(new CodeCommentStatement(@"<summary>
 An example filter rule that can be used as a channel rule to modify or block content as it is cued to
 a channel...
 </summary>", true));

          // ---------end condition class

          // CLASS: IChannelRuleAction::ActionExample

          string interfaceClassActionName = "IChannelRuleAction";
          CodeTypeDeclaration actionClass = new CodeTypeDeclaration();
          pluginClass.Members.Add(actionClass);
          if (parameters.visualBasic) {
            actionClass.BaseTypes.Add(new CodeTypeReference(typeof(object)));
          }
          actionClass.BaseTypes.Add(interfaceClassActionName);
          actionClass.Name = "ActionExample";
          actionClass.Attributes = MemberAttributes.Public | MemberAttributes.Final;
          actionClass.IsClass = true;

          CodeMemberProperty actionArgumentTypeProperty = new CodeMemberProperty();
          actionClass.Members.Add(actionArgumentTypeProperty);
          actionArgumentTypeProperty.ImplementationTypes.Add(interfaceClassActionName);
          actionArgumentTypeProperty.Attributes = MemberAttributes.Public | MemberAttributes.Final;
          actionArgumentTypeProperty.Name = "ArgumentType";
          actionArgumentTypeProperty.Type = new CodeTypeReference("ChannelRuleArgumentTypes");
          actionArgumentTypeProperty.HasGet = true;
          actionArgumentTypeProperty.GetStatements.Add(new CodeMethodReturnStatement(new CodeFieldReferenceExpression(new CodeTypeReferenceExpression("ChannelRuleArgumentTypes"), "None")));
          actionArgumentTypeProperty.Comments.Add(new CodeCommentStatement(@"<summary>
 The type of argument that is supported for the action.
 </summary>
 <remarks> Director will show an appropriate entry field in the channel rule editing dialog.</remarks>", true));

          CodeMemberProperty actionDisplayNameProperty = new CodeMemberProperty();
          actionClass.Members.Add(actionDisplayNameProperty);
          actionDisplayNameProperty.ImplementationTypes.Add(interfaceClassActionName);
          actionDisplayNameProperty.Attributes = MemberAttributes.Public | MemberAttributes.Final;
          actionDisplayNameProperty.Name = "DisplayName";
          actionDisplayNameProperty.Type = new CodeTypeReference(typeof(String));
          actionDisplayNameProperty.HasGet = true;
          actionDisplayNameProperty.GetStatements.Add(new CodeMethodReturnStatement(new CodePrimitiveExpression("Custom Action 1")));
          actionDisplayNameProperty.Comments.Add(new CodeCommentStatement(@"<summary>
 A short name describing the action, similar to the build-in ""block"", ""allow"" or ""replace"".
 </summary>", true));

          CodeMemberProperty actionIdentifierNameProperty = new CodeMemberProperty();
          actionClass.Members.Add(actionIdentifierNameProperty);
          actionIdentifierNameProperty.ImplementationTypes.Add(interfaceClassActionName);
          actionIdentifierNameProperty.Attributes = MemberAttributes.Public | MemberAttributes.Final;
          actionIdentifierNameProperty.Name = "Identifier";
          actionIdentifierNameProperty.Type = new CodeTypeReference(typeof(String));
          actionIdentifierNameProperty.HasGet = true;
          actionIdentifierNameProperty.GetStatements.Add(new CodeMethodReturnStatement(new CodePrimitiveExpression("action1")));
          actionIdentifierNameProperty.Comments.Add(new CodeCommentStatement(@"<summary>
 A non-localized string that is used to identify this action when rules are serialized/deserialized.
 </summary>", true));

          CodeMemberMethod actionApplyMethod = new CodeMemberMethod();
          actionClass.Members.Add(actionApplyMethod);
          actionApplyMethod.ImplementationTypes.Add(interfaceClassActionName);
          actionApplyMethod.Attributes = MemberAttributes.Public | MemberAttributes.Final;
          actionApplyMethod.Name = "Apply";
          actionApplyMethod.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference("DirectorTemplateData"), "templateData") { Direction = FieldDirection.Ref });
          actionApplyMethod.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference(typeof(Object)), "argument"));
          actionApplyMethod.ReturnType = new CodeTypeReference(typeof(bool));
          actionApplyMethod.Statements.Add(new CodeCommentStatement("Return true if the template data object was modified. The argument is of the type request"));
          actionApplyMethod.Statements.Add(new CodeCommentStatement("by the ArgumentType getter."));
          // if action does not modify data, should return false!
          actionApplyMethod.Statements.Add(new CodeMethodReturnStatement(new CodePrimitiveExpression(false)));
          actionApplyMethod.Comments.Add(new CodeCommentStatement(@"<summary>
 Perform the rule's action on the cued data.
 </summary>
 <remarks>
 Note: An action is not performed if at the time the content gets to the rule it is marked as blocked. Therefore
 this method is only called if the content is currently marked as allowed.
 </remarks>
 <param name=""templateData"">TemplateData that is currently being cued. Can be modified or completely replaced with
 different data. If either is done, this method should return true.</param>
 <param name=""argument"">An optional argument that the user can specify</param>
 <returns>Should be true if templateData has been modified</returns>", true));

          actionClass.Comments.Add(new CodeCommentStatement(@"<summary>
 An example action to be used in a channel rule to describe what should be done if the rule's condition matches.
 </summary>", true));

          // ---------end action class
        }

        if (parameters.providesShortcuts) {
          // Empty line
          m.Statements.Add(new CodeSnippetStatement());
          // Comment
          m.Statements.Add(new CodeCommentStatement("register custom shortcuts and their corresponding routed commands"));
          // this.InitShortcuts();
          m.Statements.Add(new CodeExpressionStatement(new CodeMethodInvokeExpression(new CodeMethodReferenceExpression(new CodeThisReferenceExpression(), "InitShortcuts"))));
        }
        if (parameters.providesMacros) {
          // Empty line
          m.Statements.Add(new CodeSnippetStatement());
          // Comment
          m.Statements.Add(new CodeCommentStatement("register custom macros"));
          // this.InitMacros();
          m.Statements.Add(new CodeExpressionStatement(new CodeMethodInvokeExpression(new CodeMethodReferenceExpression(new CodeThisReferenceExpression(), "InitMacros"))));
        }

        if (parameters.providesMacros) {
          // Field
          CodeMemberField fieldClearMacro = new CodeMemberField();
          pluginClass.Members.Add(fieldClearMacro);
          fieldClearMacro.Attributes = MemberAttributes.Private | MemberAttributes.Final;
          fieldClearMacro.Name = "_clearMacro";
          fieldClearMacro.Type = new CodeTypeReference("IMacro");
          fieldClearMacro.Comments.Add(new CodeCommentStatement("internal example macro which gets deregistered at end"));

          // private void InitMacros() {
          CodeMemberMethod mInitMacros = new CodeMemberMethod();
          pluginClass.Members.Add(mInitMacros);
          mInitMacros.Attributes = MemberAttributes.Private | MemberAttributes.Final;
          mInitMacros.ReturnType = new CodeTypeReference(typeof(void));
          mInitMacros.Name = "InitMacros";

          // Comment
          mInitMacros.Comments.Add(new CodeCommentStatement(@"<summary>
 Creates and registers custom macros using the macro manager.
 An example macro will perform a clear and triggers a log message in a callback function.
 </summary>", true));

          // Comment
          mInitMacros.Statements.Add(new CodeCommentStatement("create a macro thats clears the output of the first two channels when executed"));

          // this._clearMacro = this.Application.MacroManager.CreateMacroClear(
          //   "plugin.clear", 
          //   "Clear Output", 
          //   "Clears the output instantly", 
          //   new int[] { 0, 1 }, 
          //   new System.Windows.Input.KeyGesture[] { new System.Windows.Input.KeyGesture(Key.M, ModifierKeys.Control | ModifierKeys.Shift) });
          mInitMacros.Statements.Add(
            new CodeAssignStatement(
              new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "_clearMacro"),
              new CodeMethodInvokeExpression(
                new CodeMethodReferenceExpression(new CodeThisReferenceExpression(), "Application.MacroManager"), "CreateMacroClear",
                new CodePrimitiveExpression("plugin.clear"),
                new CodePrimitiveExpression("Clear Output"),
                new CodePrimitiveExpression("Clears the output instantly"),
                new CodeArrayCreateExpression("System.Int32", new CodePrimitiveExpression(0), new CodePrimitiveExpression(1)),
                new CodeArrayCreateExpression("System.Windows.Input.KeyGesture", new CodeExpression[] {
                  new CodeObjectCreateExpression(new CodeTypeReference("System.Windows.Input.KeyGesture"),
                    new CodeVariableReferenceExpression("Key.M"),
                    new CodeBinaryOperatorExpression(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("ModifierKeys"), "Control"),
                      CodeBinaryOperatorType.BitwiseOr, new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("ModifierKeys"), "Shift")))
                  })
                )
              ));

          // Empty line
          mInitMacros.Statements.Add(new CodeSnippetStatement());
          // Comment
          mInitMacros.Statements.Add(new CodeCommentStatement(@"register that macro with a label for the shortcut manager and a callback that gets triggered after execution"));

          // this.Application.MacroManager.Register(_clearMacro, "Plugin: " + projectName, MacroExecuted);
          CodeExpression macroCallback = null;
          if (!parameters.visualBasic) {
            macroCallback = new CodeMethodReferenceExpression(new CodeThisReferenceExpression(), "MacroExecuted");
          } else {
            // Handlers are not supported on VB
            macroCallback = new CodeDelegateCreateExpression(new CodeTypeReference("MacroExecuted"), new CodeThisReferenceExpression(), "MacroExecuted");
          }
          mInitMacros.Statements.Add(new CodeExpressionStatement(
            new CodeMethodInvokeExpression(
              new CodeMethodReferenceExpression(new CodeThisReferenceExpression(), "Application.MacroManager"), "Register", new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "_clearMacro"),
              new CodePrimitiveExpression("Plugin: " + projectName),
              macroCallback
              ) 
            ));

          // private void DeinitMacros() {
          CodeMemberMethod mDeinitMacros = new CodeMemberMethod();
          pluginClass.Members.Add(mDeinitMacros);
          mDeinitMacros.Attributes = MemberAttributes.Private | MemberAttributes.Final;
          mDeinitMacros.ReturnType = new CodeTypeReference(typeof(void));
          mDeinitMacros.Name = "DeinitMacros";

          // Comment
          mDeinitMacros.Comments.Add(new CodeCommentStatement(@"<summary>
 Unregisters all custom macros.
 </summary>", true));

          // this.Application.MacroManager.Deregister(this._clearMacro);
          mDeinitMacros.Statements.Add(
            new CodeExpressionStatement(
              new CodeMethodInvokeExpression(
                new CodeMethodReferenceExpression(new CodeThisReferenceExpression(), "Application.MacroManager"), "Deregister", new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "_clearMacro")
              ) 
            ));
          // this._clearMacro = null;
          mDeinitMacros.Statements.Add(
            new CodeAssignStatement(
              new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "_clearMacro"), new CodePrimitiveExpression()
            ));

          // private void MacroExecuted(IMacro macro) {
          CodeMemberMethod mMacroExecuted = new CodeMemberMethod();
          pluginClass.Members.Add(mMacroExecuted);
          mMacroExecuted.Attributes = MemberAttributes.Private | MemberAttributes.Final;
          mMacroExecuted.ReturnType = new CodeTypeReference(typeof(void));
          mMacroExecuted.Name = "MacroExecuted";
          mMacroExecuted.Parameters.Add(new CodeParameterDeclarationExpression("IMacro", "macro"));

          // Comment
          mMacroExecuted.Comments.Add(new CodeCommentStatement(@"<summary>
 The single callback function for additional code after a macro has been executed successfully.
 </summary>
 <param name=""macro"">The macro that was executed.</param>", true));

          // Comment
          mMacroExecuted.Statements.Add(new CodeCommentStatement("check the id to be able to handle macros differently"));
          mMacroExecuted.Statements.Add(new CodeConditionStatement(new CodeBinaryOperatorExpression(
            new CodePropertyReferenceExpression(new CodeArgumentReferenceExpression("macro"), "Id"),
            CodeBinaryOperatorType.ValueEquality, new CodePrimitiveExpression("plugin.clear")),
            new CodeStatement[] { new CodeExpressionStatement(new CodeMethodInvokeExpression(
              new CodeMethodReferenceExpression(new CodeThisReferenceExpression(), "Application"), "LogInfo", new CodePrimitiveExpression("The output has been cleared!"), new CodePrimitiveExpression(true))) },

            new CodeStatement[] { new CodeExpressionStatement(new CodeMethodInvokeExpression(
              new CodeMethodReferenceExpression(new CodeThisReferenceExpression(), "Application"), "LogInfo", new CodeMethodInvokeExpression(
                new CodeTypeReferenceExpression("System.String"), "Format",
                  new CodePrimitiveExpression("The macro '{0}' with id '{1}' has been executed successfully."),
                  new CodePropertyReferenceExpression(new CodeArgumentReferenceExpression("macro"), "DisplayName"),
                  new CodePropertyReferenceExpression(new CodeArgumentReferenceExpression("macro"), "Id")
                ),
                new CodePrimitiveExpression(true)))
              })

          ); // this.Application.LogInfo(System.String.Format("The macro '{0}' with id '{1}' has been executed successfully.", macro.DisplayName, macro.Id), true);
        }

        if (parameters.providesShortcuts) {
          // Field
          CodeMemberField fieldShortcut = new CodeMemberField();
          pluginClass.Members.Add(fieldShortcut);
          fieldShortcut.Attributes = MemberAttributes.Private | MemberAttributes.Final;
          fieldShortcut.Name = "_shortcut";
          fieldShortcut.Type = new CodeTypeReference("IShortcut");
          fieldShortcut.Comments.Add(new CodeCommentStatement("internal example shortcut which gets unregistered at end"));

          // private void InitShortcuts() {
          CodeMemberMethod mInitShortcuts = new CodeMemberMethod();
          pluginClass.Members.Add(mInitShortcuts);
          mInitShortcuts.Attributes = MemberAttributes.Private | MemberAttributes.Final;
          mInitShortcuts.ReturnType = new CodeTypeReference(typeof(void));
          mInitShortcuts.Name = "InitShortcuts";

          // Comment
          mInitShortcuts.Comments.Add(new CodeCommentStatement(@"<summary>
 Registers all custom shortcuts and commands at the shortcut manager.
 An example shortcut will trigger a log message.
 </summary>", true));

          // Comment
          mInitShortcuts.Statements.Add(new CodeCommentStatement("This registers the ShortcutCommand which will be associated with a shortcut."));
          mInitShortcuts.Statements.Add(new CodeCommentStatement("It can be reused for other shortcuts by using the command parameter of AddShortcut()."));

          // this.Application.ShortcutManager.RegisterCommand(new CommandBinding(ShortcutCommand, ShortcutExecuted));
          mInitShortcuts.Statements.Add(
            new CodeExpressionStatement(
              new CodeMethodInvokeExpression(
                new CodeMethodReferenceExpression(new CodeThisReferenceExpression(), "Application.ShortcutManager"), "RegisterCommand",
                new CodeObjectCreateExpression(new CodeTypeReference("CommandBinding"), 
                  new CodeVariableReferenceExpression("ShortcutCommand"),
                  new CodeDelegateCreateExpression(new CodeTypeReference("System.Windows.Input.ExecutedRoutedEventHandler"), new CodeTypeReferenceExpression("Plugin"), "ShortcutExecuted"))
              ) 
            ));

          // Empty line
          mInitShortcuts.Statements.Add(new CodeSnippetStatement());
          // Comment
          mInitShortcuts.Statements.Add(new CodeCommentStatement("create a new shortcut with desired key combination and a unique identfier for the shortcut system"));

          // this._shortcut = this.Application.ShortcutManager.CreateShortcut(ModifierKeys.Control | ModifierKeys.Shift, Key.L, projectName + ".LogMessage");
          mInitShortcuts.Statements.Add(new CodeAssignStatement(
            new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "_shortcut"), new CodeMethodInvokeExpression(
              new CodeMethodReferenceExpression(new CodeThisReferenceExpression(), "Application.ShortcutManager"), "CreateShortcut",
              new CodeExpression[] { new CodeBinaryOperatorExpression(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("ModifierKeys"), "Control"),
                  CodeBinaryOperatorType.BitwiseOr, new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("ModifierKeys"), "Shift")),
                  new CodeVariableReferenceExpression("Key.L"),
                  new CodePrimitiveExpression(projectName.Replace(" ", "") + ".LogMessage") })
            ));

          // Empty line
          mInitShortcuts.Statements.Add(new CodeSnippetStatement());
          // Comment
          mInitShortcuts.Statements.Add(new CodeCommentStatement("check whether the shortcut is not yet used and add it with a command for execution to the shortcut system"));

          // if (!this.Application.ShortcutManager.ShortcutExists(this._shortcut)) {
          mInitShortcuts.Statements.Add(
            new CodeConditionStatement(new CodeBinaryOperatorExpression(
              new CodeMethodInvokeExpression(
                new CodeMethodReferenceExpression(new CodeThisReferenceExpression(), "Application.ShortcutManager"), "ShortcutExists",
                new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "_shortcut")),
              CodeBinaryOperatorType.ValueEquality,
              new CodePrimitiveExpression(false)),
            new CodeStatement[] {
              // this.Application.ShortcutManager.AddShortcut(this._shortcut, ShortcutCommand, this, projectName, "log example text", "Add an example message to the log window.");
              new CodeExpressionStatement(new CodeMethodInvokeExpression(
                new CodeMethodReferenceExpression(new CodeThisReferenceExpression(), "Application.ShortcutManager"), "AddShortcut",
                new CodeExpression[] {
                  new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "_shortcut"),
                  new CodeVariableReferenceExpression("ShortcutCommand"),
                  new CodeThisReferenceExpression(),
                  new CodePrimitiveExpression(projectName),
                  new CodePrimitiveExpression("log example text"),
                  new CodePrimitiveExpression("Add an example message to the log window.")
                }
              ))
            }
          ));

          // private void DeinitShortcuts() {
          CodeMemberMethod mDeinitShortcuts = new CodeMemberMethod();
          pluginClass.Members.Add(mDeinitShortcuts);
          mDeinitShortcuts.Attributes = MemberAttributes.Private | MemberAttributes.Final;
          mDeinitShortcuts.ReturnType = new CodeTypeReference(typeof(void));
          mDeinitShortcuts.Name = "DeinitShortcuts";

          // Comment
          mDeinitShortcuts.Comments.Add(new CodeCommentStatement(@"<summary>
 Unregister all previously registered shortcuts here to make sure the key combinations can be reused.
 </summary>
 <remarks>
 Shortcuts are registered for the lifetime of the application, not only for the show. Therefore removing shortcuts is vital.
 Otherwise when closing and reopening the same show the shortcuts would still be registered, but to an old instance of the plugin.
 </remarks>", true));

          // if (this._shortcut != null) {
          mDeinitShortcuts.Statements.Add(
            new CodeConditionStatement(new CodeBinaryOperatorExpression(
              new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "_shortcut"),
              CodeBinaryOperatorType.IdentityInequality, new CodePrimitiveExpression()),
            new CodeStatement[] {
              // this.Application.ShortcutManager.RemoveShortcut(this._shortcut);
              new CodeExpressionStatement(
                new CodeMethodInvokeExpression(
                  new CodeMethodReferenceExpression(new CodeThisReferenceExpression(), "Application.ShortcutManager"), "RemoveShortcut",
                  new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "_shortcut")
                )
              ),
              // this._shortcut = null;
              new CodeAssignStatement(
                new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "_shortcut"), new CodePrimitiveExpression()
              )
            }
          ));

          // Property
          CodeMemberProperty propertyShortcutCommand = new CodeMemberProperty();
          pluginClass.Members.Add(propertyShortcutCommand);
          propertyShortcutCommand.Attributes = MemberAttributes.Public | MemberAttributes.Static;
          propertyShortcutCommand.Name = "ShortcutCommand";
          propertyShortcutCommand.Type = new CodeTypeReference("RoutedUICommand");
          propertyShortcutCommand.HasGet = true;
          propertyShortcutCommand.GetStatements.Add(new CodeMethodReturnStatement(new CodeVariableReferenceExpression("_shortcutCommand")));
          propertyShortcutCommand.Comments.Add(new CodeCommentStatement(@"<summary>
 Read only access to the shortcut command.
 </summary>", true));

          // Field
          CodeMemberField fieldShortcutCommand = new CodeMemberField();
          pluginClass.Members.Add(fieldShortcutCommand);
          fieldShortcutCommand.Attributes = MemberAttributes.Private | MemberAttributes.Static;
          fieldShortcutCommand.Name = "_shortcutCommand";
          fieldShortcutCommand.Type = new CodeTypeReference("RoutedUICommand");
          fieldShortcutCommand.Comments.Add(new CodeCommentStatement("internal reference to the shortcut command"));
          fieldShortcutCommand.InitExpression = new CodeObjectCreateExpression(new CodeTypeReference("RoutedUICommand"), 
            new CodePrimitiveExpression("The command to execute for the registered shortcut"), new CodePrimitiveExpression("shortcutCommandName"), new CodeTypeOfExpression("Plugin"));

          // private static void ShortcutExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
          CodeMemberMethod mShortcutExecuted = new CodeMemberMethod();
          pluginClass.Members.Add(mShortcutExecuted);
          mShortcutExecuted.Attributes = MemberAttributes.Private | MemberAttributes.Static;
          mShortcutExecuted.ReturnType = new CodeTypeReference(typeof(void));
          mShortcutExecuted.Name = "ShortcutExecuted";
          mShortcutExecuted.Parameters.Add(new CodeParameterDeclarationExpression(typeof(Object), "sender"));
          mShortcutExecuted.Parameters.Add(new CodeParameterDeclarationExpression("ExecutedRoutedEventArgs", "e"));

          // Comment
          mShortcutExecuted.Comments.Add(new CodeCommentStatement(@"<summary>
 The command event handler for the associated shortcut.
 As an example only a simple message is logged.
 </summary>", true));

          // e.Handled = true;
          mShortcutExecuted.Statements.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("e"), "Handled"), new CodePrimitiveExpression(true)));

          // Empty line
          mShortcutExecuted.Statements.Add(new CodeSnippetStatement());
          // Comment
          mShortcutExecuted.Statements.Add(new CodeCommentStatement("cast parameter back to plugin instance"));
          // Plugin self = (Plugin) e.Parameter;
          mShortcutExecuted.Statements.Add(new CodeVariableDeclarationStatement(new CodeTypeReference("Plugin"), "self", new CodeCastExpression("Plugin", 
            new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("e"), "Parameter"))));

          // if (self != null) {
          mShortcutExecuted.Statements.Add(new CodeConditionStatement(new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("self"), CodeBinaryOperatorType.IdentityInequality, new CodePrimitiveExpression()),
            new CodeStatement[] { 
              new CodeCommentStatement("log a message and dispay it as a popup"),
              new CodeExpressionStatement(new CodeMethodInvokeExpression(new CodeMethodReferenceExpression(new CodeVariableReferenceExpression("self"), "Application"), "LogInfo", new CodePrimitiveExpression("Shortcut has been executed."), new CodePrimitiveExpression(true)))
            }
          )); // self.Application.LogInfo("Shortcut has been executed.", true);
        }

        // Property
        CodeMemberProperty propertyApplication = new CodeMemberProperty();
        pluginClass.Members.Add(propertyApplication);
        propertyApplication.Attributes = MemberAttributes.Public | MemberAttributes.Final;
        propertyApplication.Name = "Application";
        propertyApplication.Type = new CodeTypeReference("IDirectorApplication");
        propertyApplication.HasGet = true;
        propertyApplication.GetStatements.Add(new CodeMethodReturnStatement(new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "_application")));
        propertyApplication.Comments.Add(new CodeCommentStatement(@"<summary>
 Read only access to the director application interface.
 </summary>", true));

        // Field
        CodeMemberField fieldApplication = new CodeMemberField();
        pluginClass.Members.Add(fieldApplication);
        fieldApplication.Attributes = MemberAttributes.Private | MemberAttributes.Final;
        fieldApplication.Name = "_application";
        fieldApplication.Type = new CodeTypeReference("IDirectorApplication");
        fieldApplication.Comments.Add(new CodeCommentStatement("internal reference to the director application interface"));
      }

      // IDisposable
      if (interfaceIDisposable) {
        string interfaceIDisposable = "IDisposable";

        // Base class and interface implementation
        pluginClass.BaseTypes.Add(interfaceIDisposable);

        // void Dispose()
        CodeMemberMethod mDispose = new CodeMemberMethod();
        pluginClass.Members.Add(mDispose);
        mDispose.ImplementationTypes.Add(interfaceIDisposable);
        mDispose.Attributes = MemberAttributes.Public | MemberAttributes.Final;
        mDispose.Name = "Dispose";

        // Comment
        mDispose.Comments.Add(new CodeCommentStatement(@"<summary>
 Implementation for interface IPlugin/IDisposable
 </summary>", true));

        if ((parameters.providesShortcuts || parameters.providesMacros) && interfaceIPlugin) {
          if (parameters.providesShortcuts) {
            // Comment
            mDispose.Statements.Add(new CodeCommentStatement("unregister all shortcuts"));
            // this.DeinitShortcuts();
            mDispose.Statements.Add(new CodeExpressionStatement(new CodeMethodInvokeExpression(new CodeMethodReferenceExpression(new CodeThisReferenceExpression(), "DeinitShortcuts"))));
          }

          if (parameters.providesShortcuts && parameters.providesMacros) {
            // Empty line
            mDispose.Statements.Add(new CodeSnippetStatement());
          }

          if (parameters.providesMacros) {
            // Comment
            mDispose.Statements.Add(new CodeCommentStatement("unregister all macros"));
            // this.DeinitMacros();
            mDispose.Statements.Add(new CodeExpressionStatement(new CodeMethodInvokeExpression(new CodeMethodReferenceExpression(new CodeThisReferenceExpression(), "DeinitMacros"))));
          }
        } else {
          // Comment
          mDispose.Statements.Add(new CodeCommentStatement("dispose all unmanaged resources here"));
        }
      }

      // IWindowProvider
      if (interfaceIWindowProvider) {
        string interfaceIWindowProvider = "IWindowProvider";

        // Base class and interface implementation
        pluginClass.BaseTypes.Add(interfaceIWindowProvider);

        // Property IReadonlyList<PluginWindowDescriptor> SupportedWindowTypes
        CodeMemberProperty pSupportedWindowTypes = new CodeMemberProperty();
        pluginClass.Members.Add(pSupportedWindowTypes);
        pSupportedWindowTypes.ImplementationTypes.Add(interfaceIWindowProvider);
        pSupportedWindowTypes.Attributes = MemberAttributes.Public | MemberAttributes.Final;
        pSupportedWindowTypes.Name = "SupportedWindowTypes";
        pSupportedWindowTypes.Type = new CodeTypeReference("IReadOnlyList", new CodeTypeReference("PluginWindowDescriptor"));
        pSupportedWindowTypes.HasGet = true;

        CodeTypeReference listType = new CodeTypeReference("List", new CodeTypeReference("PluginWindowDescriptor"));
        // var result = new List<PluginWindowDescriptor>();
        pSupportedWindowTypes.GetStatements.Add(new CodeVariableDeclarationStatement(listType, "result", new CodeObjectCreateExpression(listType)));
        for (int i = 0; i < parameters.windowTypeCount; ++i) {
          int windowTypeNumber = i + 1;
          // result.Add(new PluginWindowDescriptor("windowType1", "Type 1", "Type 1 of " + projectName, typeof(WindowType1)));
          pSupportedWindowTypes.GetStatements.Add(new CodeMethodInvokeExpression(new CodeVariableReferenceExpression("result"), "Add", 
            new CodeObjectCreateExpression(new CodeTypeReference("PluginWindowDescriptor"), new CodePrimitiveExpression("windowType" + windowTypeNumber.ToString()), new CodePrimitiveExpression("Type " + windowTypeNumber.ToString()), new CodePrimitiveExpression("Type " + windowTypeNumber.ToString() + " of " + projectName),
              new CodeTypeOfExpression("WindowType" + windowTypeNumber.ToString()))));
        }

        // return result;
        pSupportedWindowTypes.GetStatements.Add(new CodeMethodReturnStatement(new CodeVariableReferenceExpression("result")));
        
        // Comment
        pSupportedWindowTypes.Comments.Add(new CodeCommentStatement(@"<summary>
 Implementation for interface IWindowProvider
 </summary>
 <returns>A description of all window types this plugin can create.</returns>", true));
      }

      // IConfigurablePlugin
      if (interfaceIConfigurablePlugin) {
        string interfaceIConfigurablePlugin = "IConfigurablePlugin";

        // Base class and interface implementation
        pluginClass.BaseTypes.Add(interfaceIConfigurablePlugin);

        CodeTypeReference interfaceIPluginConfigurationDialog = new CodeTypeReference("IPluginConfigurationDialog");

        // Property IPluginConfigurationDialog ConfigurationDialogContent
        CodeMemberProperty pConfigurationDialog = new CodeMemberProperty();
        pluginClass.Members.Add(pConfigurationDialog);
        pConfigurationDialog.ImplementationTypes.Add(interfaceIConfigurablePlugin);
        pConfigurationDialog.Attributes = MemberAttributes.Public | MemberAttributes.Final;
        pConfigurationDialog.Name = "ConfigurationDialogContent";
        pConfigurationDialog.Type = interfaceIPluginConfigurationDialog;
        pConfigurationDialog.HasGet = true;

        // return default(IPluginConfigurationDialog); or: return new ConfigurationDialog();
        pConfigurationDialog.GetStatements.Add(new CodeCommentStatement(string.IsNullOrWhiteSpace(configurationDialogTypename) ? "no dialog available. return default (null)" : "return configuration dialog implemented in ConfigurationDialog"));
        pConfigurationDialog.GetStatements.Add(new CodeMethodReturnStatement(string.IsNullOrWhiteSpace(configurationDialogTypename) ? (CodeExpression) new CodeDefaultValueExpression(interfaceIPluginConfigurationDialog) : new CodeObjectCreateExpression(configurationDialogTypename) ));

        // Comment
        pConfigurationDialog.Comments.Add(new CodeCommentStatement(@"<summary>
 Implementation for interface IConfigurablePlugin
 </summary>
 <returns>
 Configuration dialog to use for the configuration of the plugin
 or null if no dialog is present.
 </returns>", true));

        CodeTypeReference configurationType = new CodeTypeReference("Dictionary", new CodeTypeReference(typeof(string)), new CodeTypeReference(typeof(string)));

        // Method void LoadConfiguration(Dictionary<string, string> configuration)
        CodeMemberMethod m = new CodeMemberMethod();
        pluginClass.Members.Add(m);
        m.ImplementationTypes.Add(interfaceIConfigurablePlugin);
        m.Attributes = MemberAttributes.Public | MemberAttributes.Final;
        m.Name = "LoadConfiguration";
        m.Parameters.Add(new CodeParameterDeclarationExpression(configurationType, "configuration"));

        // Comment
        m.Comments.Add(new CodeCommentStatement(@"<summary>
 Implementation for interface IConfigurablePlugin
 Called when plug-in is loaded.
 </summary>
 <param name=""configuration"">Dictionary that was generated in SaveConfiguration and stored in the window layout.</param>", true));


        // Method Dictionary<string, string> SaveConfiguration()
        CodeMemberMethod mSaveConfiguration = new CodeMemberMethod();
        pluginClass.Members.Add(mSaveConfiguration);
        mSaveConfiguration.ImplementationTypes.Add(interfaceIConfigurablePlugin);
        mSaveConfiguration.Attributes = MemberAttributes.Public | MemberAttributes.Final;
        mSaveConfiguration.Name = "SaveConfiguration";
        mSaveConfiguration.ReturnType = configurationType;

        // Dictionary<string, string> result = null;
        mSaveConfiguration.Statements.Add(new CodeVariableDeclarationStatement(mSaveConfiguration.ReturnType, "result", new CodeDefaultValueExpression(mSaveConfiguration.ReturnType)));
        // return result;
        mSaveConfiguration.Statements.Add(new CodeMethodReturnStatement(new CodeVariableReferenceExpression("result")));

        // Comment
        mSaveConfiguration.Comments.Add(new CodeCommentStatement(@"<summary>
 Implementation for interface IConfigurablePlugin
 Called when plug-in configuration is being serialized.
 </summary>
 <remarks>
 This is done when the active show is saved as plug-in configuration is stored inside the show XML file.
 </remarks>
 <returns>Dictionary that will be processed by LoadConfiguration next time the plugin is loaded.</returns>", true));
      }

      // IShotboxExtender
      if (interfaceIShotboxExtender) {
        string interfaceIShotboxExtender = "IShotboxExtender";

        // Base class and interface implementation
        pluginClass.BaseTypes.Add(interfaceIShotboxExtender);

        // Property string Title
        CodeMemberProperty pTitle = new CodeMemberProperty();
        pluginClass.Members.Add(pTitle);
        pTitle.ImplementationTypes.Add(interfaceIShotboxExtender);
        pTitle.Attributes = MemberAttributes.Public | MemberAttributes.Final;
        pTitle.Name = "Title";
        pTitle.Type = new CodeTypeReference(typeof(string));
        pTitle.HasGet = true;

        // return "..."
        pTitle.GetStatements.Add(new CodeMethodReturnStatement(new CodePrimitiveExpression(projectName)));

        // Comment
        pTitle.Comments.Add(new CodeCommentStatement(@"<summary>
 Implementation for interface IShotboxExtender.
 This string is used to display the origin of a shotbox entry displayed.
 </summary>", true));

        CodeTypeReference actionType = new CodeTypeReference("Action", new CodeTypeReference("ShotboxEntry"));

        // Method void Load(ShotboxClient client, IChannel channel, ITemplateDataValue tdv, Action<ShotboxEntry> AddEntry, CancellationToken cancellationToken)
        CodeMemberMethod m = new CodeMemberMethod();
        pluginClass.Members.Add(m);
        m.ImplementationTypes.Add(interfaceIShotboxExtender);
        m.Attributes = MemberAttributes.Public | MemberAttributes.Final;
        m.Name = "Load";
        m.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference("ShotboxClient"), "client"));
        m.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference("IChannel"), "channel"));
        m.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference("Ventuz.Remoting4.Templates.ITemplateDataValue"), "tdv"));
        m.Parameters.Add(new CodeParameterDeclarationExpression(actionType, "AddEntry"));
        m.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference("System.Threading.CancellationToken"), "cancellationToken"));

        // Comment
        m.Comments.Add(new CodeCommentStatement(@"<summary>
 Implementation for interface IShotboxExtender.
 This method is called to add all entries of this plugin for the shotbox.
 </summary>", true));

        //ShotboxEntry shotbox1 = new ShotboxEntry();
        CodeObjectCreateExpression sbEntryCreate = new CodeObjectCreateExpression(new CodeTypeReference("ShotboxEntry"));

        for (int i = 1; i < 4; i++) {
          string itemName = "";
          CodeExpression pickActionExpression = new CodePrimitiveExpression();
          switch (i) {
          case 1:
            itemName = "alpha";
            pickActionExpression = new CodeDelegateCreateExpression(new CodeTypeReference(typeof(System.Action)), new CodeThisReferenceExpression(), "ActionA");
            break;
          case 2:
            itemName = "beta";
            pickActionExpression = new CodeDelegateCreateExpression(new CodeTypeReference(typeof(System.Action)), new CodeThisReferenceExpression(), "ActionB");
            break;
          case 3:
            itemName = "charlie";
            break;
          }
          string variableName = "shotbox" + i.ToString();
          m.Statements.Add(new CodeVariableDeclarationStatement(
            new CodeTypeReference("ShotboxEntry"), variableName, sbEntryCreate));

          //shotbox1.Description = "Description of item alpha";
          m.Statements.Add(new CodeAssignStatement(
            new CodePropertyReferenceExpression(new CodeVariableReferenceExpression(variableName), "Description"), new CodePrimitiveExpression("Description of item " + itemName)));
          //shotbox1.DisplayName = "Item alpha";
          m.Statements.Add(new CodeAssignStatement(
            new CodePropertyReferenceExpression(new CodeVariableReferenceExpression(variableName), "DisplayName"), new CodePrimitiveExpression("Item " + itemName)));
          //shotbox1.Thumbnail = this.image1;
          m.Statements.Add(new CodeAssignStatement(
            new CodePropertyReferenceExpression(new CodeVariableReferenceExpression(variableName), "Thumbnail"), new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "image" + i.ToString())));

          // shotbox1.Tag = new MyTag();
          m.Statements.Add(new CodeAssignStatement(
            new CodePropertyReferenceExpression(new CodeVariableReferenceExpression(variableName), "Tag"), new CodeObjectCreateExpression("MyTag")));

          // .Tag.targetString = alpha;
          m.Statements.Add(new CodeAssignStatement(
            new CodeFieldReferenceExpression(
              new CodeCastExpression("MyTag",
                new CodePropertyReferenceExpression(new CodeVariableReferenceExpression(variableName), "Tag"))
              , "targetString"), new CodePrimitiveExpression(itemName)));
          m.Statements.Add(new CodeAssignStatement(
            new CodeFieldReferenceExpression(
              new CodeCastExpression("MyTag",
                new CodePropertyReferenceExpression(new CodeVariableReferenceExpression(variableName), "Tag"))
              , "pickAction"), pickActionExpression));
          // AddEntry.Invoke(shotbox1);
          m.Statements.Add(new CodeMethodInvokeExpression(
            new CodeMethodReferenceExpression(new CodeVariableReferenceExpression("AddEntry"), "Invoke"),
            new CodeVariableReferenceExpression(variableName)));
          // Empty line
          m.Statements.Add(new CodeSnippetStatement());
        }

        // Fields
        for (int i = 1; i < 4; i++) {
          CodeMemberField fieldImage = new CodeMemberField();
          pluginClass.Members.Add(fieldImage);
          fieldImage.Name = "image" + i.ToString();
          fieldImage.Attributes = MemberAttributes.Private | MemberAttributes.Final;
          fieldImage.Type = new CodeTypeReference("ImageSource");
          fieldImage.Comments.Add(new CodeCommentStatement("internal reference to an image resource needed for the shotbox extension"));
        }

        // private class MyTag {
        CodeTypeDeclaration tagClass = new CodeTypeDeclaration();
        pluginClass.Members.Add(tagClass);
        tagClass.Name = "MyTag";
        //     public string targetString;
        tagClass.IsClass = true;

        CodeMemberField targetStringField = new CodeMemberField(new CodeTypeReference(typeof(string)), "targetString");
        targetStringField.Attributes = MemberAttributes.Public;
        tagClass.Members.Add(targetStringField);
        // Comment
        targetStringField.Comments.Add(new CodeCommentStatement(@"<summary>
 String to be searched in by the search string.
 </summary>", true));

        //     public Action pickAction;
        CodeMemberField pickActionField = new CodeMemberField(new CodeTypeReference(typeof(System.Action)), "pickAction");
        pickActionField.Attributes = MemberAttributes.Public;
        tagClass.Members.Add(pickActionField);
        // Comment
        pickActionField.Comments.Add(new CodeCommentStatement(@"<summary>
 Action to be called if this element has been picked.
 </summary>", true));

        // }

        // Comment
        tagClass.Comments.Add(new CodeCommentStatement(@"<summary>
 Helper class to attach userdata to shotbox entries generated by this plugin.
 </summary>", true));

        // private void ActionA() {
        CodeMemberMethod mActionA = new CodeMemberMethod();
        pluginClass.Members.Add(mActionA);
        mActionA.Attributes = MemberAttributes.Private | MemberAttributes.Final;
        mActionA.Name = "ActionA";

        //     this.Application.LogInfo("Item alpha chosen.", true);
        mActionA.Statements.Add(new CodeMethodInvokeExpression(
          new CodeMethodReferenceExpression(new CodePropertyReferenceExpression(new CodeThisReferenceExpression(), "Application"), "LogInfo"),
          new CodePrimitiveExpression("Item alpha chosen."), new CodePrimitiveExpression(true)));

        // }

        // Comment
        mActionA.Comments.Add(new CodeCommentStatement(@"<summary>
 An example action to be attached to a shotbox entry.
 </summary>", true));

        // private void ActionB() {
        CodeMemberMethod mActionB = new CodeMemberMethod();
        pluginClass.Members.Add(mActionB);
        mActionB.Attributes = MemberAttributes.Private | MemberAttributes.Final;
        mActionB.Name = "ActionB";

        //     this.Application.LogInfo("Current show: " + this.Application.Show.Name, true);
        mActionB.Statements.Add(new CodeMethodInvokeExpression(
          new CodeMethodReferenceExpression(new CodePropertyReferenceExpression(new CodeThisReferenceExpression(), "Application"), "LogInfo"),
          new CodeBinaryOperatorExpression(new CodePrimitiveExpression("Current show: "), CodeBinaryOperatorType.Add, new CodePropertyReferenceExpression(new CodePropertyReferenceExpression(new CodePropertyReferenceExpression(new CodeThisReferenceExpression(), "Application"), "Show"), "Name")), 
          new CodePrimitiveExpression(true)));

        // }

        // Comment
        mActionB.Comments.Add(new CodeCommentStatement(@"<summary>
 Another example action to be attached to a shotbox entry.
 </summary>", true));
        // Method bool Filter(string searchString, ShotboxEntry entry)
        CodeMemberMethod mFilter = new CodeMemberMethod();
        pluginClass.Members.Add(mFilter);
        mFilter.ImplementationTypes.Add(interfaceIShotboxExtender);
        mFilter.Attributes = MemberAttributes.Public | MemberAttributes.Final;
        mFilter.Name = "Filter";
        mFilter.Parameters.Add(new CodeParameterDeclarationExpression(typeof(string), "searchString"));
        mFilter.Parameters.Add(new CodeParameterDeclarationExpression("ShotboxEntry", "entry"));
        mFilter.ReturnType = new CodeTypeReference(typeof(bool));

        // Comment
        mFilter.Comments.Add(new CodeCommentStatement(@"<summary>
 Implementation for interface IShotboxExtender.
 If the search string changes this method is called for each entry added using the
 Load method to determine if an entry should be available or not.
 </summary>
 <param name=""searchString"">The current search string entered in the shotbox.</param>
 <param name=""entry"">The shotbox entry for which the method should decide its availability.</param>
 <returns>true if entry should be available to the user else false</returns>", true));

        // return ((MyTag)entry.Tag).targetString.IndexOf(searchString) != -1;
        mFilter.Statements.Add(new CodeMethodReturnStatement(new CodeBinaryOperatorExpression(new CodeMethodInvokeExpression(new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(new CodeCastExpression("MyTag", new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("entry"), "Tag")), "targetString"), "IndexOf"),
          new CodeVariableReferenceExpression("searchString")), CodeBinaryOperatorType.IdentityInequality, new CodePrimitiveExpression(-1))));

          // Method Uri Picked(ShotboxEntry entry)
        CodeMemberMethod mPicked = new CodeMemberMethod();
        pluginClass.Members.Add(mPicked);
        mPicked.ImplementationTypes.Add(interfaceIShotboxExtender);
        mPicked.Attributes = MemberAttributes.Public | MemberAttributes.Final;
        mPicked.Name = "Picked";
        mPicked.Parameters.Add(new CodeParameterDeclarationExpression("ShotboxEntry", "entry"));
        mPicked.ReturnType = new CodeTypeReference("Uri");

        mPicked.Statements.Add(new CodeVariableDeclarationStatement(new CodeTypeReference("MyTag"), "myTag", new CodeCastExpression(new CodeTypeReference("MyTag"), new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("entry"), "Tag"))));

        mPicked.Statements.Add(new CodeConditionStatement(new CodeBinaryOperatorExpression(new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("myTag"), "pickAction"),
          CodeBinaryOperatorType.IdentityInequality, new CodePrimitiveExpression()),
          new CodeStatement[] {
            new CodeExpressionStatement(
              new CodeMethodInvokeExpression(new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("myTag"), "pickAction"), "Invoke"))
            )}));

        mPicked.Statements.Add(new CodeMethodReturnStatement(new CodePrimitiveExpression()));
        // Comment
        mPicked.Comments.Add(new CodeCommentStatement(@"<summary>
 Implementation for interface IShotboxExtender.
 This method is called if the user chose an entry of the shotbox.
</summary>
 <param name=""entry"">The shotbox entry chosen by the user.</param>
 <returns>An uri of an asset to be inserted by the director</returns>
 <remarks>This interface is subject to change. Just implement a reaction to the picked element and return null.</remarks>", true));
      }

      // IPluginWindow
      if (interfaceIPluginWindow) {
        string interfaceIPluginWindow = "IPluginWindow";

        // Base class and interface implementation
        pluginClass.BaseTypes.Add(interfaceIPluginWindow);

        // Comment
        pluginClass.Comments.Add(new CodeCommentStatement(@"<summary>
 A custom dockable window that can be used as part of the Director's window layout.
 </summary>", true));

        // Constructor
        CodeConstructor m = new CodeConstructor();
        pluginClass.Members.Add(m);
        m.ImplementationTypes.Add(interfaceIPluginWindow);
        m.Attributes = MemberAttributes.Public | MemberAttributes.Final;

        // this.InitializeComponent();
        m.Statements.Add(new CodeExpressionStatement(new CodeMethodInvokeExpression(new CodeMethodReferenceExpression(new CodeThisReferenceExpression(), "InitializeComponent"))));


        // Method
        CodeMemberMethod mInitialize = new CodeMemberMethod();
        pluginClass.Members.Add(mInitialize);
        mInitialize.ImplementationTypes.Add(interfaceIPluginWindow);
        mInitialize.Attributes = MemberAttributes.Public | MemberAttributes.Final;
        mInitialize.Name = "Initialize";
        mInitialize.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference("IPlugin"), "plugin"));

        // Comment
        mInitialize.Comments.Add(new CodeCommentStatement(@"<summary>
 Called when an instance of the implementing class has been created by Director.
 </summary>
 <param name=""plugin"">The plug-in that implements the respective IWindowProvider.</param>", true));


        // Property PopupContent
        CodeMemberProperty pPopupContent = new CodeMemberProperty();
        pluginClass.Members.Add(pPopupContent);
        pPopupContent.ImplementationTypes.Add(interfaceIPluginWindow);
        pPopupContent.Attributes = MemberAttributes.Public | MemberAttributes.Final;
        pPopupContent.Name = "PopupContent";
        pPopupContent.Type = new CodeTypeReference("System.Windows.FrameworkElement");
        pPopupContent.HasGet = true;
        pPopupContent.GetStatements.Add(new CodeMethodReturnStatement(new CodePrimitiveExpression()));

        // Comment
        pPopupContent.Comments.Add(new CodeCommentStatement(@"<summary>
 Each docking window in Director can have an optional popup that shows more advanced or hidden
 functionality. This popup will appear when the user presses the triangle at the right end of the
 docking windows toolbar.
 </summary>", true));


        // Property WindowContent
        CodeMemberProperty pWindowContent = new CodeMemberProperty();
        pluginClass.Members.Add(pWindowContent);
        pWindowContent.ImplementationTypes.Add(interfaceIPluginWindow);
        pWindowContent.Attributes = MemberAttributes.Public | MemberAttributes.Final;
        pWindowContent.Name = "WindowContent";
        pWindowContent.Type = new CodeTypeReference("System.Windows.FrameworkElement");
        pWindowContent.HasGet = true;
        pWindowContent.GetStatements.Add(new CodeMethodReturnStatement(new CodeThisReferenceExpression()));

        // Comment
        pWindowContent.Comments.Add(new CodeCommentStatement(@"<summary>
 Returns the WPF FrameworkElement that will be hosted in the plug-ins dockable window.
 </summary>", true));

        // Method void LoadLayoutSettings(Dictionary<string, string> settings)
        CodeMemberMethod mLoadLayoutSettings = new CodeMemberMethod();
        pluginClass.Members.Add(mLoadLayoutSettings);
        mLoadLayoutSettings.ImplementationTypes.Add(interfaceIPluginWindow);
        mLoadLayoutSettings.Attributes = MemberAttributes.Public | MemberAttributes.Final;
        mLoadLayoutSettings.Name = "LoadLayoutSettings";
        mLoadLayoutSettings.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference("Dictionary", new CodeTypeReference(typeof(string)), new CodeTypeReference(typeof(string))), "settings"));
        
        // Comment
        mLoadLayoutSettings.Comments.Add(new CodeCommentStatement(@"<summary>
 Called during deserialization of a window layout (i.e. a layout is switched to). The plug-in should
 use the entries added in SaveLayoutSettings() to restore its state.
 </summary>
 <remarks>
 Switching layouts will not create a new window if the previous layout contained a window of the same
 type with the same GUID. Therefore the parameters stored in the dictionary should allow the plug-in
 to completely restore the old state.
 </remarks>
 <param name=""settings"">Dictionary that was generated in SaveLayoutSettings and stored in the window layout.</param>", true));


        // Method Dictionary<string, string> SaveLayoutSettings()
        CodeMemberMethod mSaveLayoutSettings = new CodeMemberMethod();
        pluginClass.Members.Add(mSaveLayoutSettings);
        mSaveLayoutSettings.ImplementationTypes.Add(interfaceIPluginWindow);
        mSaveLayoutSettings.Attributes = MemberAttributes.Public | MemberAttributes.Final;
        mSaveLayoutSettings.Name = "SaveLayoutSettings";
        mSaveLayoutSettings.ReturnType = new CodeTypeReference("Dictionary", new CodeTypeReference(typeof(string)), new CodeTypeReference(typeof(string)));
        mSaveLayoutSettings.Statements.Add(new CodeMethodReturnStatement(new CodePrimitiveExpression()));

        // Comment
        mSaveLayoutSettings.Comments.Add(new CodeCommentStatement(@"<summary>
 Called during serialization of a window layout (i.e. a window layout is saved).
 The plug-in can use this dictionary to store information that is required during deserialization.
 </summary>
 <remarks>
 The dictionary MUST NOT use the keys ""Label"", ""Guid"", ""Type"", ""Shortcut"", ""PluginName"" as those are
 reserved for Director.
 </remarks>", true));

      }


      // IPluginConfigurationDialog
      if (interfaceIPluginConfigurationDialog) {
        string interfaceIPluginConfigurationDialog = "IPluginConfigurationDialog";

        // Base class and interface implementation
        pluginClass.BaseTypes.Add(interfaceIPluginConfigurationDialog);

        // Comment
        pluginClass.Comments.Add(new CodeCommentStatement(@"<summary>
 A dialog used to change a plug-ins configuration.
 </summary>", true));

        // Constructor
        CodeConstructor m = new CodeConstructor();
        pluginClass.Members.Add(m);
        m.ImplementationTypes.Add(interfaceIPluginConfigurationDialog);
        m.Attributes = MemberAttributes.Public | MemberAttributes.Final;

        // this.InitializeComponent();
        m.Statements.Add(new CodeExpressionStatement(new CodeMethodInvokeExpression(new CodeMethodReferenceExpression(new CodeThisReferenceExpression(), "InitializeComponent"))));

        // Property WindowContent
        CodeMemberProperty pWindowContent = new CodeMemberProperty();
        pluginClass.Members.Add(pWindowContent);
        pWindowContent.ImplementationTypes.Add(interfaceIPluginConfigurationDialog);
        pWindowContent.Attributes = MemberAttributes.Public | MemberAttributes.Final;
        pWindowContent.Name = "WindowContent";
        pWindowContent.Type = new CodeTypeReference("System.Windows.FrameworkElement");
        pWindowContent.HasGet = true;
        pWindowContent.GetStatements.Add(new CodeMethodReturnStatement(new CodeThisReferenceExpression()));

        // Comment
        pWindowContent.Comments.Add(new CodeCommentStatement(@"<summary>
 Returns the WPF FrameworkElement that will be hosted in a modal dialog  window.
 </summary>", true));


        // Property IsValid
        CodeMemberProperty pIsValid = new CodeMemberProperty();
        pluginClass.Members.Add(pIsValid);
        pIsValid.ImplementationTypes.Add(interfaceIPluginConfigurationDialog);
        pIsValid.Attributes = MemberAttributes.Public | MemberAttributes.Final;
        pIsValid.Name = "IsValid";
        pIsValid.Type = new CodeTypeReference("Boolean");
        pIsValid.HasGet = true;
        pIsValid.GetStatements.Add(new CodeMethodReturnStatement(new CodePrimitiveExpression(true)));

        // Comment
        pIsValid.Comments.Add(new CodeCommentStatement(@"<summary>
 The modal dialog will keep calling this method whenever something changes to check whether
 the OK should be enabled or disabled.
 </summary>", true));


        // Property IsCancelable
        CodeMemberProperty pIsCancelable = new CodeMemberProperty();
        pluginClass.Members.Add(pIsCancelable);
        pIsCancelable.ImplementationTypes.Add(interfaceIPluginConfigurationDialog);
        pIsCancelable.Attributes = MemberAttributes.Public | MemberAttributes.Final;
        pIsCancelable.Name = "IsCancelable";
        pIsCancelable.Type = new CodeTypeReference("Boolean");
        pIsCancelable.HasGet = true;
        pIsCancelable.GetStatements.Add(new CodeMethodReturnStatement(new CodePrimitiveExpression(false)));

        // Comment
        pIsCancelable.Comments.Add(new CodeCommentStatement(@"<summary>
 Defines whether the plug-in configuration dialog should show a cancel button or just the OK button.
 </summary>", true));


        // Method Save()
        CodeMemberMethod mSave = new CodeMemberMethod();
        pluginClass.Members.Add(mSave);
        mSave.ImplementationTypes.Add(interfaceIPluginConfigurationDialog);
        mSave.Attributes = MemberAttributes.Public | MemberAttributes.Final;
        mSave.Name = "Save";

        // Comment
        mSave.Comments.Add(new CodeCommentStatement(@"<summary>
 Called when the user confirms his changes by pressing the OK button.
 </summary>", true));

        // Method Cancel()
        CodeMemberMethod mCancel = new CodeMemberMethod();
        pluginClass.Members.Add(mCancel);
        mCancel.ImplementationTypes.Add(interfaceIPluginConfigurationDialog);
        mCancel.Attributes = MemberAttributes.Public | MemberAttributes.Final;
        mCancel.Name = "Cancel";

        // Comment
        mCancel.Comments.Add(new CodeCommentStatement(@"<summary>
 Called when the user aborts changing the configuration by pressing the cancel button.
 </summary>", true));
      }

      if (interfaceIChannelRuleProvider) {
        string interfaceIChannelRuleProvider = "IChannelRuleProvider";

        // Base class and interface implementation
        pluginClass.BaseTypes.Add(interfaceIChannelRuleProvider);

        // Property
        CodeMemberProperty pConditions = new CodeMemberProperty();
        pluginClass.Members.Add(pConditions);
        pConditions.ImplementationTypes.Add(interfaceIChannelRuleProvider);
        pConditions.Attributes = MemberAttributes.Public | MemberAttributes.Final;
        pConditions.Name = "Conditions";
        pConditions.Type = new CodeTypeReference("IReadOnlyList", new CodeTypeReference("IChannelRuleCondition"));
        pConditions.HasGet = true;
        pConditions.GetStatements.Add(new CodeMethodReturnStatement(new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "_conditions")));
        pConditions.Comments.Add(new CodeCommentStatement(@"<summary>
 Implementation for interface IChannelRuleProvider
 </summary>
 <returns>List of all conditions provides by this plugin.</returns>", true));

        // Property
        CodeMemberProperty pActions = new CodeMemberProperty();
        pluginClass.Members.Add(pActions);
        pActions.ImplementationTypes.Add(interfaceIChannelRuleProvider);
        pActions.Attributes = MemberAttributes.Public | MemberAttributes.Final;
        pActions.Name = "Actions";
        pActions.Type = new CodeTypeReference("IReadOnlyList", new CodeTypeReference("IChannelRuleAction"));
        pActions.HasGet = true;
        pActions.GetStatements.Add(new CodeMethodReturnStatement(new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "_actions")));
        pActions.Comments.Add(new CodeCommentStatement(@"<summary>
 Implementation for interface IChannelRuleProvider
 </summary>
 <returns>List of all actions provided by this plugin.</returns>", true));

        // Field
        CodeMemberField fieldConditions = new CodeMemberField();
        pluginClass.Members.Add(fieldConditions);
        fieldConditions.Attributes = MemberAttributes.Private | MemberAttributes.Final;
        fieldConditions.Name = "_conditions";
        fieldConditions.Type = new CodeTypeReference("List", new CodeTypeReference("IChannelRuleCondition"));
        fieldConditions.Comments.Add(new CodeCommentStatement("internal list of conditions for IChannelRuleProvider interface"));

        // Field
        CodeMemberField fieldActions = new CodeMemberField();
        pluginClass.Members.Add(fieldActions);
        fieldActions.Attributes = MemberAttributes.Private | MemberAttributes.Final;
        fieldActions.Name = "_actions";
        fieldActions.Type = new CodeTypeReference("List", new CodeTypeReference("IChannelRuleAction"));
        fieldActions.Comments.Add(new CodeCommentStatement("internal list of actions for IChannelRuleProvider interface"));

      }

      return pluginClass;
    }

    public CodeContent CreateContent(CreateContentParameters parameters) {
      CodeContent result = null;

      // Create a CodeDom graph declaring a namespace
      var rootCcu = new CodeCompileUnit();

      CodeNamespace rootNamespace = new CodeNamespace();
      rootCcu.Namespaces.Add(rootNamespace);

      // Namespaces
      rootNamespace.Imports.Add(new CodeNamespaceImport("System"));
      rootNamespace.Imports.Add(new CodeNamespaceImport("System.Collections.Generic"));
      rootNamespace.Imports.Add(new CodeNamespaceImport("System.ComponentModel"));
      rootNamespace.Imports.Add(new CodeNamespaceImport("System.ComponentModel.Composition"));
      rootNamespace.Imports.Add(new CodeNamespaceImport("Ventuz.Director.Shared"));

      if (parameters.extendsShotbox) {
        // Namespaces that need to be imported
        rootNamespace.Imports.Add(new CodeNamespaceImport("System.Windows.Media"));
        rootNamespace.Imports.Add(new CodeNamespaceImport("System.Windows.Media.Imaging"));
      }

      if (parameters.providesShortcuts || parameters.providesMacros) {
        rootNamespace.Imports.Add(new CodeNamespaceImport("System.Windows.Input"));
      }

      CodeNamespace pluginNamespace = new CodeNamespace(projectName);
      rootCcu.Namespaces.Add(pluginNamespace);

      string fileEnding = parameters.visualBasic ? ".vb" : ".cs";

      string configurationDialogName = "";
      if (parameters.configurationLoadSave && parameters.configurationDialog) {
        // XAML file content
        configurationDialogName = "ConfigurationDialog";

        string codeContentXamlDialog = @"<UserControl x:Class=""" + projectName + "." + configurationDialogName + @"""
    xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/presentation""
    xmlns:x=""http://schemas.microsoft.com/winfx/2006/xaml""
    xmlns:mc=""http://schemas.openxmlformats.org/markup-compatibility/2006""
    xmlns:d=""http://schemas.microsoft.com/expression/blend/2008""
    mc:Ignorable=""d""
    d:DesignHeight=""300"" d:DesignWidth=""300"">
        <Grid>
            <TextBlock> Please implement this configuration dialog found in " + configurationDialogName + @".xaml </TextBlock>
        </Grid>
</UserControl>
";
        result = new CodeContent() { fileName = configurationDialogName + ".xaml", code = codeContentXamlDialog, next = result };

        // CS file content
        CodeTypeDeclaration dialogClass = (new PluginClass() { projectName = projectName, interfaceIPluginConfigurationDialog = true }).CreatePluginClass(parameters);
        dialogClass.Name = configurationDialogName;
        dialogClass.IsPartial = true;

        // Derive from UserControl
        if (parameters.visualBasic) {
          dialogClass.BaseTypes.RemoveAt(0);
        }
        dialogClass.BaseTypes.Insert(0, new CodeTypeReference("System.Windows.Controls.UserControl"));

        // Add dialog class to namespace and create code
        pluginNamespace.Types.Add(dialogClass);

        result.children.Add(new CodeContent() { fileName = configurationDialogName + ".xaml" + fileEnding, code = GenerateCode(rootCcu, parameters.visualBasic) });

        pluginNamespace.Types.Remove(dialogClass);
      }

      // C# class
      CodeTypeDeclaration pluginClass = (new PluginClass() { projectName = projectName,
        pluginDisplayName = parameters.displayName, pluginDescription = parameters.description,
        configurationDialogTypename = configurationDialogName,
        interfaceIConfigurablePlugin = parameters.configurationLoadSave,
        interfaceIWindowProvider = parameters.windowTypeCount > 0,
        interfaceIShotboxExtender = parameters.extendsShotbox,
        interfaceIChannelRuleProvider = parameters.channelRules, interfaceIPlugin = true }).CreatePluginClass(parameters);
      pluginNamespace.Types.Add(pluginClass);
      result = new CodeContent() { fileName = "Plugin" + fileEnding, code = GenerateCode(rootCcu, parameters.visualBasic), next = result };
      pluginNamespace.Types.Remove(pluginClass);

      // Window types

      for (int i = 0; i < parameters.windowTypeCount; ++i) {
        int windowTypeNumber = i + 1;
        string windowName = "WindowType" + windowTypeNumber; // e.g. "WindowType1";

        // XAML file content
        string codeContentXaml = @"<UserControl x:Class=""" + projectName + "." + windowName + @"""
    xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/presentation""
    xmlns:x=""http://schemas.microsoft.com/winfx/2006/xaml""
    xmlns:mc=""http://schemas.openxmlformats.org/markup-compatibility/2006""
    xmlns:d=""http://schemas.microsoft.com/expression/blend/2008""
    mc:Ignorable=""d""
    d:DesignHeight=""300"" d:DesignWidth=""300"">
        <Grid>
            <TextBlock> Please implement this window type found in " + windowName + @".xaml </TextBlock>
        </Grid>
</UserControl>
";
        result = new CodeContent() { fileName = windowName + ".xaml", code = codeContentXaml, next = result };

        // CS file content
        CodeTypeDeclaration windowClass = (new PluginClass() { interfaceIPluginWindow = true }).CreatePluginClass(parameters);
        windowClass.Name = windowName;
        windowClass.IsPartial = true;

        // Derive from UserControl
        if (parameters.visualBasic) {
          windowClass.BaseTypes.RemoveAt(0);
        }
        windowClass.BaseTypes.Insert(0, new CodeTypeReference("System.Windows.Controls.UserControl"));

        // Add window class to namespace and create code
        pluginNamespace.Types.Add(windowClass);
        result.children.Add(new CodeContent() { fileName = windowName + ".xaml" + fileEnding, code = GenerateCode(rootCcu, parameters.visualBasic) });
        pluginNamespace.Types.Remove(windowClass);
      }

      return result;
    }

    private string GenerateCode(CodeCompileUnit ccu, bool visualBasic) {
      CodeDomProvider provider;
      if (visualBasic) {
        provider = new Microsoft.VisualBasic.VBCodeProvider();
      }  else {
        provider = new Microsoft.CSharp.CSharpCodeProvider();
      }

      StringWriter sw = new StringWriter();
      CodeGeneratorOptions opts = new CodeGeneratorOptions();
      opts.BracingStyle = "C";
      opts.IndentString = "    ";

      provider.GenerateCodeFromCompileUnit(ccu, sw, opts);

      return StripAutoGeneratedComment(sw.ToString(), null);
    }

    private string StripAutoGeneratedComment(string input, string replacementString = null) {
      string result = input;

      string startSnippet = "<auto-generated>";
      string endSnippet = "</auto-generated>";

      int start = input.IndexOf(startSnippet);

      if (start != -1) {
        int end = input.IndexOf(endSnippet, start);
        if (end != -1) {
          end += endSnippet.Length;
          result = input.Remove(start, end - start).Insert(start, replacementString != null ? replacementString : "Generated by BranoTix - Visual Studio Extension");
        }
      }

      return result;
    }
  }
}
