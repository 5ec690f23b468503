/*
 * Wraps one name for a wizard row and sorts it as a user or a certificate by whether it begins
 * with "##", so the row's icon and type label come from the same test.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Log.Gui.Controls.TreeList;
using SelsaRen.Log.Gui.Properties;
using SelsaRen.Common.UI;
using SelsaRen.Log.Gui.HelpService;
using SelsaRen.Log.Gui.WOApplication;
using SelsaRen.Log.Gui.Forms;
using SelsaRen.Common.CommonLib;
using SelsaRen.Log.Gui.Common;


namespace SelsaRen.Log.Gui.Controls.Wizard
{
    public class UserRow
    {
        public UserRow(string name)
        {
            Name = name;
           
        }

        public string Name { get; set; }
        public Image Image
        {
            get 
            {
                // "##abc" gives the certificate icon and "abc" the user icon; a null Name throws
                // here, because the constructor does not check it.
                if (!Name.StartsWith("##"))
                {
                    return Resources.Object_User;
                }
                else
                {
                    return Resources.Object_Certificate;
                }
            }
        }
        public string Type
        {
            get
            {
                // Uses the same prefix test as Image so the label always matches the icon.
                if (!Name.StartsWith("##"))
                {
                    return "Users";
                }
                else
                {
                    return "Certificates";
                }
            }
        }
    }
}
