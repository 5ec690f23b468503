/*
 * Asks whether transaction logs beyond the database itself are available, through three gallery
 * items that both record the answer and advance the wizard, since the page has no Next button. The
 * constructor builds the layout, then sets icons and localized texts by item position, so the item
 * order (help, add logs, none) must be kept. The item values 0, 1 and 2 send a click either to a
 * question-and-answer flow or straight to SelectOption, which stores a boolean on the model and
 * asks it to move forward.
 */
using System.ComponentModel;
using System.Windows.Forms;
using SelsaRen.Log.Classes;
using SelsaRen.Log.Properties;
using DevExpress.XtraBars.Ribbon.Gallery;
using DevExpress.XtraBars.Ribbon;
using SelsaRen.Common.UI;
using System.Drawing;
using SelsaRen.Engine;
using SelsaRen.Log.Forms;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.LogRecover.Controls.Wizard
{
       public partial class AdditionalSourcesPrompt : WizardBase
    {
            public AdditionalSourcesPrompt()
            {
                  // InitializeComponent must run first, because SetIcons and ApplyUILanguage index
                  // into the gallery items it creates.
                  InitializeComponent();
                  SetIcons();
                  ApplyUILanguage();
            }
         
            void SetIcons()
            {               
                  // Items are reached by position in group 0, so reordering them in the designer
                  // would attach icons and texts to the wrong choice.
                  this.gcMain.Gallery.Groups[0].Items[0].Image = Icons.Question.Large();
                  this.gcMain.Gallery.Groups[0].Items[1].Image = Icons.ImportSelectedBackups.Large();
                  this.gcMain.Gallery.Groups[0].Items[2].Image = Icons.NoBackups.Large();
            }

            public override string HeaderText
            {
                  get { return GuiStrings.AreAdditionalDataSourcesAvailable; }
            }

            public override bool ShowNext
            {
                  // The only way forward from this page is a gallery click, which calls
                  // SelectOption.
                  get { return false; }
            }

            void ApplyUILanguage()
            {       
                  this.gcMain.Gallery.Groups[0].Items[0].Caption = GuiStrings.HelpMeDecide;
                  this.gcMain.Gallery.Groups[0].Items[0].Description = GuiStrings.HelpMeDecideDetail;
                  this.gcMain.Gallery.Groups[0].Items[1].Caption = GuiStrings.SeveralSourcesAvailable;
                  this.gcMain.Gallery.Groups[0].Items[1].Description = GuiStrings.SeveralSourcesAvailableDetail;
                  this.gcMain.Gallery.Groups[0].Items[2].Caption = GuiStrings.NoDatasourceAvailable;
                  this.gcMain.Gallery.Groups[0].Items[2].Description = GuiStrings.NoDatasourceAvailableDetail;
            }

            private void galleryControl1_Gallery_ItemClick(object sender, GalleryItemClickEventArgs e)
            {
                  // Value is boxed, and the designer assigns the ints 0, 1 and 2, so the unboxing
                  // cast succeeds; any other value matches no case and the click does nothing.
                  switch ((int)e.Item.Value)
                  {
                        case 0:
                            HelpMeDecide();
                            break;

                        case 1:
                            SelectOption(true);
                            break;

                        case 2:
                            SelectOption(false);
                            break;
                  }
            }

            void HelpMeDecide()
            {
                  // For BulkLogged, Simple and Unknown recovery models no questions are asked: a
                  // warning is shown and the answer is recorded as no additional sources.
                  if (Model.Project.Database.DatabaseRecoveryModel == DatabaseRecoveryMode.BulkLogged ||
                      Model.Project.Database.DatabaseRecoveryModel == DatabaseRecoveryMode.Simple ||
                      Model.Project.Database.DatabaseRecoveryModel == DatabaseRecoveryMode.Unknown)
                  {
                        // off-line database, need to scrap backups for tlog backup* msgs
                        MetroMessage.Warning(this, GuiStrings.ScrapingInfo, MessageBoxButtons.OK);
                        SelectOption(false);
                        return;
                  }

                  // on-line and hybrid databases
                  var result = MetroMessage.Question(this,
                                                     GuiStrings.HelpMeOnlineTlogTruncated,
                                                     MessageBoxButtons.YesNoCancel);
                  // Cancel at any of the questions returns without calling SelectOption, so the
                  // user stays on this page and the model is unchanged.
                  if (result == System.Windows.Forms.DialogResult.Cancel)
                        return;
                  // A No to the first question records that sources are available at once; any
                  // other answer except Cancel leads on to the backup question.
                  if (result == System.Windows.Forms.DialogResult.No)
                        SelectOption(true);
                  else
                  {
                        result = MetroMessage.Question(this,
                                                       GuiStrings.HelpMeTlogBackupAvailable,
                                                       MessageBoxButtons.YesNoCancel);
                        if (result == System.Windows.Forms.DialogResult.Cancel)
                              return;
                        else if (result == System.Windows.Forms.DialogResult.Yes)
                        {
                              MetroMessage.Info(this, GuiStrings.AddBackups);
                              SelectOption(true);
                        }
                        else
                        {
                              // Reached only when the backup question is answered No; a Yes here
                              // shows a hint and records true, and any other non-Cancel answer
                              // warns and records false.
                              result = MetroMessage.Question(this,
                                                             GuiStrings.HelpMeDetachedTlogAvailable,
                                                             MessageBoxButtons.YesNoCancel);
                              if (result == System.Windows.Forms.DialogResult.Cancel)
                                  return;
                              else if (result == System.Windows.Forms.DialogResult.Yes)
                              {
                                    MetroMessage.Info(this, GuiStrings.AddDetached);
                                    SelectOption(true);
                              }
                              else
                              {
                                    MetroMessage.Warning(this,
                                                         GuiStrings.NoTlogWarning,
                                                         MessageBoxButtons.OK);

                                    SelectOption(false);
                              }
                        }
                  }
            }

            void SelectOption(bool additionalSourcesAvailable)
            {
                  // The flag is set before GoNext because the model reads it while leaving the
                  // AdditionalSources step to decide whether the following step is skipped; the
                  // NextResult is not inspected here.
                  Model.AdditionalSourcesAvailable = additionalSourcesAvailable;
                  Model.GoNext();
            }
    }
}
