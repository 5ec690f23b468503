namespace SelsaRen.Log.Gui.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SelsaRen.Log.Gui.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        internal static System.Drawing.Bitmap About {
            get {
                object obj = ResourceManager.GetObject("About", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Activation__medium {
            get {
                object obj = ResourceManager.GetObject("Activation__medium", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Activation_Module {
            get {
                object obj = ResourceManager.GetObject("Activation_Module", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Activation_small {
            get {
                object obj = ResourceManager.GetObject("Activation_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap App_Updater {
            get {
                object obj = ResourceManager.GetObject("App_Updater", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Archive_Details_small {
            get {
                object obj = ResourceManager.GetObject("Archive_Details_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Archive_Information_small {
            get {
                object obj = ResourceManager.GetObject("Archive_Information_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Backupsets_small {
            get {
                object obj = ResourceManager.GetObject("Backupsets_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap BeforeAfter {
            get {
                object obj = ResourceManager.GetObject("BeforeAfter", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap BeforeAfter_medium {
            get {
                object obj = ResourceManager.GetObject("BeforeAfter_medium", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap BeforeAfter_small {
            get {
                object obj = ResourceManager.GetObject("BeforeAfter_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Blue_Check {
            get {
                object obj = ResourceManager.GetObject("Blue_Check", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Blue_Check_small {
            get {
                object obj = ResourceManager.GetObject("Blue_Check_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Chart_small {
            get {
                object obj = ResourceManager.GetObject("Chart_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Chart_status_small {
            get {
                object obj = ResourceManager.GetObject("Chart_status_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Check_Constraint_small {
            get {
                object obj = ResourceManager.GetObject("Check_Constraint_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Check_Selected_Small {
            get {
                object obj = ResourceManager.GetObject("Check_Selected_Small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Check_small {
            get {
                object obj = ResourceManager.GetObject("Check_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap CheckAll {
            get {
                object obj = ResourceManager.GetObject("CheckAll", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap CheckAll_small {
            get {
                object obj = ResourceManager.GetObject("CheckAll_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap CheckOut_small {
            get {
                object obj = ResourceManager.GetObject("CheckOut_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Clock_small {
            get {
                object obj = ResourceManager.GetObject("Clock_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Collapse_Group {
            get {
                object obj = ResourceManager.GetObject("Collapse_Group", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap CollapseBar_small {
            get {
                object obj = ResourceManager.GetObject("CollapseBar_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Column_autosize {
            get {
                object obj = ResourceManager.GetObject("Column_autosize", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Column_Size {
            get {
                object obj = ResourceManager.GetObject("Column_Size", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Command_Prompt {
            get {
                object obj = ResourceManager.GetObject("Command_Prompt", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Contact_Us {
            get {
                object obj = ResourceManager.GetObject("Contact_Us", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Copy {
            get {
                object obj = ResourceManager.GetObject("Copy", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Copy_medium {
            get {
                object obj = ResourceManager.GetObject("Copy_medium", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Copy_Rows_Clipboard {
            get {
                object obj = ResourceManager.GetObject("Copy_Rows_Clipboard", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Copy_Rows_Clipboard_small {
            get {
                object obj = ResourceManager.GetObject("Copy_Rows_Clipboard_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Copy_small {
            get {
                object obj = ResourceManager.GetObject("Copy_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap CopyRows_Clipboard {
            get {
                object obj = ResourceManager.GetObject("CopyRows_Clipboard", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap CopyTo_Clipboard_small {
            get {
                object obj = ResourceManager.GetObject("CopyTo_Clipboard_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap CreateRedo_Script {
            get {
                object obj = ResourceManager.GetObject("CreateRedo_Script", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap CreateRedo_Script_small {
            get {
                object obj = ResourceManager.GetObject("CreateRedo_Script_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap CreateUndo_Script {
            get {
                object obj = ResourceManager.GetObject("CreateUndo_Script", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap CreateUndo_Script_small {
            get {
                object obj = ResourceManager.GetObject("CreateUndo_Script_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Cut_small {
            get {
                object obj = ResourceManager.GetObject("Cut_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Database {
            get {
                object obj = ResourceManager.GetObject("Database", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Database_Add_medium {
            get {
                object obj = ResourceManager.GetObject("Database_Add_medium", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Database_Add_small {
            get {
                object obj = ResourceManager.GetObject("Database_Add_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Database_Connections_Refresh {
            get {
                object obj = ResourceManager.GetObject("Database_Connections_Refresh", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Database_Details {
            get {
                object obj = ResourceManager.GetObject("Database_Details", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Database_Details_small {
            get {
                object obj = ResourceManager.GetObject("Database_Details_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Database_small {
            get {
                object obj = ResourceManager.GetObject("Database_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Database_Snapshot_small {
            get {
                object obj = ResourceManager.GetObject("Database_Snapshot_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Database_status_small {
            get {
                object obj = ResourceManager.GetObject("Database_status_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Datatype_small {
            get {
                object obj = ResourceManager.GetObject("Datatype_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap DefaultConstraint_small {
            get {
                object obj = ResourceManager.GetObject("DefaultConstraint_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Delete_small {
            get {
                object obj = ResourceManager.GetObject("Delete_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Display_Columns_small {
            get {
                object obj = ResourceManager.GetObject("Display_Columns_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Edit_Find_small {
            get {
                object obj = ResourceManager.GetObject("Edit_Find_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Empty_small {
            get {
                object obj = ResourceManager.GetObject("Empty_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Error_medium {
            get {
                object obj = ResourceManager.GetObject("Error_medium", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Expand_Group {
            get {
                object obj = ResourceManager.GetObject("Expand_Group", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap ExpandBar_small {
            get {
                object obj = ResourceManager.GetObject("ExpandBar_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Export_CSV {
            get {
                object obj = ResourceManager.GetObject("Export_CSV", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Export_CSV_small {
            get {
                object obj = ResourceManager.GetObject("Export_CSV_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Export_File {
            get {
                object obj = ResourceManager.GetObject("Export_File", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Export_File_small {
            get {
                object obj = ResourceManager.GetObject("Export_File_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Export_HTML {
            get {
                object obj = ResourceManager.GetObject("Export_HTML", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Export_HTML_small {
            get {
                object obj = ResourceManager.GetObject("Export_HTML_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Export_XML {
            get {
                object obj = ResourceManager.GetObject("Export_XML", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Export_XML_small {
            get {
                object obj = ResourceManager.GetObject("Export_XML_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap ExportToDatabase {
            get {
                object obj = ResourceManager.GetObject("ExportToDatabase", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap ExportToDatabase_small {
            get {
                object obj = ResourceManager.GetObject("ExportToDatabase_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap ExportToSQL_Bulk {
            get {
                object obj = ResourceManager.GetObject("ExportToSQL_Bulk", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap ExportToSQL_Bulk_small {
            get {
                object obj = ResourceManager.GetObject("ExportToSQL_Bulk_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap ExportToSQL_Script {
            get {
                object obj = ResourceManager.GetObject("ExportToSQL_Script", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap ExportToSQL_Script_small {
            get {
                object obj = ResourceManager.GetObject("ExportToSQL_Script_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Field_Chooser_small {
            get {
                object obj = ResourceManager.GetObject("Field_Chooser_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Field_small {
            get {
                object obj = ResourceManager.GetObject("Field_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap File_New {
            get {
                object obj = ResourceManager.GetObject("File_New", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Filter {
            get {
                object obj = ResourceManager.GetObject("Filter", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Filter_Advanced_small {
            get {
                object obj = ResourceManager.GetObject("Filter_Advanced_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Filter_Apply_medium {
            get {
                object obj = ResourceManager.GetObject("Filter_Apply_medium", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Filter_Apply_small {
            get {
                object obj = ResourceManager.GetObject("Filter_Apply_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Filter_Cancel_small {
            get {
                object obj = ResourceManager.GetObject("Filter_Cancel_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Filter_Clear_small {
            get {
                object obj = ResourceManager.GetObject("Filter_Clear_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Filter_Disabled_small {
            get {
                object obj = ResourceManager.GetObject("Filter_Disabled_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Filter_Open_small {
            get {
                object obj = ResourceManager.GetObject("Filter_Open_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Filter_Save_small {
            get {
                object obj = ResourceManager.GetObject("Filter_Save_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Filter_small {
            get {
                object obj = ResourceManager.GetObject("Filter_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Find_small {
            get {
                object obj = ResourceManager.GetObject("Find_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap FK_small {
            get {
                object obj = ResourceManager.GetObject("FK_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Folder_Add_medium {
            get {
                object obj = ResourceManager.GetObject("Folder_Add_medium", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Folder_Add_small {
            get {
                object obj = ResourceManager.GetObject("Folder_Add_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Folder_Close {
            get {
                object obj = ResourceManager.GetObject("Folder_Close", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Folder_Open {
            get {
                object obj = ResourceManager.GetObject("Folder_Open", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Function_small {
            get {
                object obj = ResourceManager.GetObject("Function_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Grid_Group_small {
            get {
                object obj = ResourceManager.GetObject("Grid_Group_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Grid_Options {
            get {
                object obj = ResourceManager.GetObject("Grid_Options", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Grid_Wizzard {
            get {
                object obj = ResourceManager.GetObject("Grid_Wizzard", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Group_By_small {
            get {
                object obj = ResourceManager.GetObject("Group_By_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap GroupBy_Object_Type_small {
            get {
                object obj = ResourceManager.GetObject("GroupBy_Object_Type_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap GroupBy_Operations_Type_small {
            get {
                object obj = ResourceManager.GetObject("GroupBy_Operations_Type_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Help {
            get {
                object obj = ResourceManager.GetObject("Help", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Help_medium {
            get {
                object obj = ResourceManager.GetObject("Help_medium", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Index_small {
            get {
                object obj = ResourceManager.GetObject("Index_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Info_small {
            get {
                object obj = ResourceManager.GetObject("Info_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Information_medium {
            get {
                object obj = ResourceManager.GetObject("Information_medium", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Icon Log {
            get {
                object obj = ResourceManager.GetObject("Log", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        internal static System.Drawing.Bitmap Log_File {
            get {
                object obj = ResourceManager.GetObject("Log_File", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Log_File_Detached_small {
            get {
                object obj = ResourceManager.GetObject("Log_File_Detached_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Log_File_small {
            get {
                object obj = ResourceManager.GetObject("Log_File_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap MultiColumn_Sort_small {
            get {
                object obj = ResourceManager.GetObject("MultiColumn_Sort_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Navigation_First_small {
            get {
                object obj = ResourceManager.GetObject("Navigation_First_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Navigation_Last_small {
            get {
                object obj = ResourceManager.GetObject("Navigation_Last_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Navigation_Next_small {
            get {
                object obj = ResourceManager.GetObject("Navigation_Next_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Navigation_Prev_small {
            get {
                object obj = ResourceManager.GetObject("Navigation_Prev_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap No_Group_small {
            get {
                object obj = ResourceManager.GetObject("No_Group_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Object_Certificate {
            get {
                object obj = ResourceManager.GetObject("Object_Certificate", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Object_Default_small {
            get {
                object obj = ResourceManager.GetObject("Object_Default_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Object_FK_small {
            get {
                object obj = ResourceManager.GetObject("Object_FK_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Object_function_small {
            get {
                object obj = ResourceManager.GetObject("Object_function_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Object_Permission_small {
            get {
                object obj = ResourceManager.GetObject("Object_Permission_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Object_Procedure_small {
            get {
                object obj = ResourceManager.GetObject("Object_Procedure_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Object_Rule_Small {
            get {
                object obj = ResourceManager.GetObject("Object_Rule_Small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Object_Table_small {
            get {
                object obj = ResourceManager.GetObject("Object_Table_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Object_Trigger_small {
            get {
                object obj = ResourceManager.GetObject("Object_Trigger_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Object_User {
            get {
                object obj = ResourceManager.GetObject("Object_User", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Object_View_small {
            get {
                object obj = ResourceManager.GetObject("Object_View_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap ObjectDefault_small {
            get {
                object obj = ResourceManager.GetObject("ObjectDefault_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap ObjectStats_small {
            get {
                object obj = ResourceManager.GetObject("ObjectStats_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Operation_Details {
            get {
                object obj = ResourceManager.GetObject("Operation_Details", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Overlay_blue_check {
            get {
                object obj = ResourceManager.GetObject("Overlay_blue_check", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Overlay_delete {
            get {
                object obj = ResourceManager.GetObject("Overlay_delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Overlay_Grant {
            get {
                object obj = ResourceManager.GetObject("Overlay_Grant", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Overlay_Revoke {
            get {
                object obj = ResourceManager.GetObject("Overlay_Revoke", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Overlay_run {
            get {
                object obj = ResourceManager.GetObject("Overlay_run", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Page_Down {
            get {
                object obj = ResourceManager.GetObject("Page_Down", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Page_Setup {
            get {
                object obj = ResourceManager.GetObject("Page_Setup", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Page_Up {
            get {
                object obj = ResourceManager.GetObject("Page_Up", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Paste_small {
            get {
                object obj = ResourceManager.GetObject("Paste_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Permission_small {
            get {
                object obj = ResourceManager.GetObject("Permission_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Permission_small_ssc {
            get {
                object obj = ResourceManager.GetObject("Permission_small_ssc", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap PK_Clustered_small {
            get {
                object obj = ResourceManager.GetObject("PK_Clustered_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap PK_small {
            get {
                object obj = ResourceManager.GetObject("PK_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Plus_Green {
            get {
                object obj = ResourceManager.GetObject("Plus_Green", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Procedure_small {
            get {
                object obj = ResourceManager.GetObject("Procedure_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Product_Page {
            get {
                object obj = ResourceManager.GetObject("Product_Page", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Project_Edit {
            get {
                object obj = ResourceManager.GetObject("Project_Edit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Project_New {
            get {
                object obj = ResourceManager.GetObject("Project_New", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Project_Open {
            get {
                object obj = ResourceManager.GetObject("Project_Open", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Project_Save {
            get {
                object obj = ResourceManager.GetObject("Project_Save", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Purge_Log {
            get {
                object obj = ResourceManager.GetObject("Purge_Log", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Query_Delete_small {
            get {
                object obj = ResourceManager.GetObject("Query_Delete_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Query_Run_small {
            get {
                object obj = ResourceManager.GetObject("Query_Run_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Query_Tick_small {
            get {
                object obj = ResourceManager.GetObject("Query_Tick_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Receipt_Details {
            get {
                object obj = ResourceManager.GetObject("Receipt_Details", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Redo_small {
            get {
                object obj = ResourceManager.GetObject("Redo_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap RedoScript {
            get {
                object obj = ResourceManager.GetObject("RedoScript", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap RedoScript_small {
            get {
                object obj = ResourceManager.GetObject("RedoScript_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Refresh_small {
            get {
                object obj = ResourceManager.GetObject("Refresh_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Renaming_small {
            get {
                object obj = ResourceManager.GetObject("Renaming_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Role_small {
            get {
                object obj = ResourceManager.GetObject("Role_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Row_Delete {
            get {
                object obj = ResourceManager.GetObject("Row_Delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Row_History {
            get {
                object obj = ResourceManager.GetObject("Row_History", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Row_Insert {
            get {
                object obj = ResourceManager.GetObject("Row_Insert", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Row_Update {
            get {
                object obj = ResourceManager.GetObject("Row_Update", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Rule_small {
            get {
                object obj = ResourceManager.GetObject("Rule_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Run_small {
            get {
                object obj = ResourceManager.GetObject("Run_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Save_medium {
            get {
                object obj = ResourceManager.GetObject("Save_medium", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Save_small {
            get {
                object obj = ResourceManager.GetObject("Save_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap SaveAs {
            get {
                object obj = ResourceManager.GetObject("SaveAs", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap SaveAs_small {
            get {
                object obj = ResourceManager.GetObject("SaveAs_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Schema_small {
            get {
                object obj = ResourceManager.GetObject("Schema_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Script_Editor {
            get {
                object obj = ResourceManager.GetObject("Script_Editor", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Search {
            get {
                object obj = ResourceManager.GetObject("Search", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Select_Columns_small {
            get {
                object obj = ResourceManager.GetObject("Select_Columns_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap SelectAll_small {
            get {
                object obj = ResourceManager.GetObject("SelectAll_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap SelectColumns {
            get {
                object obj = ResourceManager.GetObject("SelectColumns", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap SelectTransaction {
            get {
                object obj = ResourceManager.GetObject("SelectTransaction", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap SelectTransaction_small {
            get {
                object obj = ResourceManager.GetObject("SelectTransaction_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Send_Logs {
            get {
                object obj = ResourceManager.GetObject("Send_Logs", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Sequence_small {
            get {
                object obj = ResourceManager.GetObject("Sequence_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Server_Add_medium {
            get {
                object obj = ResourceManager.GetObject("Server_Add_medium", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Server_Add_small {
            get {
                object obj = ResourceManager.GetObject("Server_Add_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Server_Publish_medium {
            get {
                object obj = ResourceManager.GetObject("Server_Publish_medium", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Server_Refresh_small {
            get {
                object obj = ResourceManager.GetObject("Server_Refresh_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Server_small {
            get {
                object obj = ResourceManager.GetObject("Server_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Server_status_small {
            get {
                object obj = ResourceManager.GetObject("Server_status_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Server_Update_small {
            get {
                object obj = ResourceManager.GetObject("Server_Update_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Service_Delete {
            get {
                object obj = ResourceManager.GetObject("Service_Delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Service_New {
            get {
                object obj = ResourceManager.GetObject("Service_New", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Service_New_Large {
            get {
                object obj = ResourceManager.GetObject("Service_New_Large", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Stop_small {
            get {
                object obj = ResourceManager.GetObject("Stop_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Sum_small {
            get {
                object obj = ResourceManager.GetObject("Sum_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Support_Center {
            get {
                object obj = ResourceManager.GetObject("Support_Center", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap System_User_small {
            get {
                object obj = ResourceManager.GetObject("System_User_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Table {
            get {
                object obj = ResourceManager.GetObject("Table", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Table_Export {
            get {
                object obj = ResourceManager.GetObject("Table_Export", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Table_Export_small {
            get {
                object obj = ResourceManager.GetObject("Table_Export_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Table_Filter {
            get {
                object obj = ResourceManager.GetObject("Table_Filter", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Table_Mapping {
            get {
                object obj = ResourceManager.GetObject("Table_Mapping", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Table_Mapping_small {
            get {
                object obj = ResourceManager.GetObject("Table_Mapping_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Table_Refresh {
            get {
                object obj = ResourceManager.GetObject("Table_Refresh", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Table_SelectAll {
            get {
                object obj = ResourceManager.GetObject("Table_SelectAll", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Table_SelectAll_OperationsIn_Transaction {
            get {
                object obj = ResourceManager.GetObject("Table_SelectAll_OperationsIn_Transaction", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Table_small {
            get {
                object obj = ResourceManager.GetObject("Table_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Table_System_small {
            get {
                object obj = ResourceManager.GetObject("Table_System_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Table_Wizzard {
            get {
                object obj = ResourceManager.GetObject("Table_Wizzard", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap ThemeColorful {
            get {
                object obj = ResourceManager.GetObject("ThemeColorful", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap ThemeDark {
            get {
                object obj = ResourceManager.GetObject("ThemeDark", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap ThemeWhite {
            get {
                object obj = ResourceManager.GetObject("ThemeWhite", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Tick_small {
            get {
                object obj = ResourceManager.GetObject("Tick_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Time_Consuming {
            get {
                object obj = ResourceManager.GetObject("Time_Consuming", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Tip_small {
            get {
                object obj = ResourceManager.GetObject("Tip_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Tools {
            get {
                object obj = ResourceManager.GetObject("Tools", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Transaction_Information {
            get {
                object obj = ResourceManager.GetObject("Transaction_Information", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Trigger_Enable_Disable_small {
            get {
                object obj = ResourceManager.GetObject("Trigger_Enable_Disable_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Trigger_small {
            get {
                object obj = ResourceManager.GetObject("Trigger_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Uncheck_Selected_small {
            get {
                object obj = ResourceManager.GetObject("Uncheck_Selected_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap UncheckAll {
            get {
                object obj = ResourceManager.GetObject("UncheckAll", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap UncheckAll_small {
            get {
                object obj = ResourceManager.GetObject("UncheckAll_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Undo_small {
            get {
                object obj = ResourceManager.GetObject("Undo_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap UndoScript {
            get {
                object obj = ResourceManager.GetObject("UndoScript", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap UndoScript_small {
            get {
                object obj = ResourceManager.GetObject("UndoScript_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Ungroup_small {
            get {
                object obj = ResourceManager.GetObject("Ungroup_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap View_OnePage {
            get {
                object obj = ResourceManager.GetObject("View_OnePage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap View_small {
            get {
                object obj = ResourceManager.GetObject("View_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap View_TwoPages {
            get {
                object obj = ResourceManager.GetObject("View_TwoPages", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap View_Zoom {
            get {
                object obj = ResourceManager.GetObject("View_Zoom", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Warning_large {
            get {
                object obj = ResourceManager.GetObject("Warning_large", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Warning_medium {
            get {
                object obj = ResourceManager.GetObject("Warning_medium", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Warning_small {
            get {
                object obj = ResourceManager.GetObject("Warning_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
