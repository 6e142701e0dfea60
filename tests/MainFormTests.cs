/*
 * Drives MainForm through its menus the way a user would, each test on its own thread from
 * Dialogs.OnOwnThread, with a Dialogs instance answering the modal dialogs that each menu click
 * opens. Start wipes Setting.xml and can store a Setting through ClientSettingManager before it
 * builds the window. LoadSetting reads that file back, so the tests assert on what the window
 * saved. Exit goes through 文件 → 退出 and the password dialog. Several tests then build a second
 * MainForm without Start, so it opens on the file the first window left behind.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using PMS.Client.MemberCard;
using PMS.Client.MemberCard.Manager;
using PMS.Client.MemberCard.Model;
using Xunit;

namespace Tests
{
    public class MainFormTests
    {
        /// <summary>
        /// Starts the main window as Program does, on the given settings file, or on none.
        /// </summary>
        internal static MainForm Start(Setting setting)
        {
            // File.Delete does nothing when the file is absent, so this clears what a previous
            // test stored without failing on a first run. With setting null the window starts with
            // no file at all, and the first test checks that this writes defaults.
            File.Delete("Setting.xml");
            if (setting != null)
            {
                // Stored before the window is constructed, and the tests then expect the window to
                // use these values; for example, AdminPassword "later" becomes the password that
                // Exit must give.
                ClientSettingManager.GetInstance().StoreSetting(setting);
            }
            MainForm mainForm = new MainForm();
            mainForm.Show();
            return mainForm;
        }

        /// <summary>
        /// 文件 → 退出, answering the password dialog; returns the titles of the dialogs shown.
        /// </summary>
        internal static List<string> Exit(MainForm mainForm, string password)
        {
            // Dialogs must exist before the click. ClickMenu does not return until the modal
            // password dialog, and any dialog it opens in turn, has closed, and the timer started
            // here is what answers them from inside that nested loop.
            using (Dialogs dialogs = new Dialogs(Dialogs.Password(password)))
            {
                Dialogs.ClickMenu(mainForm, 0, 0);
                // Disposing dialogs only stops its timer, so the returned list is still usable
                // after the using block.
                return dialogs.Titles;
            }
        }

        private static Setting LoadSetting()
        {
            return ClientSettingManager.GetInstance().LoadSetting();
        }

        [Fact]
        public void FirstStartWritesTheDefaultsAndALaterStartReadsThem()
        {
            Dialogs.OnOwnThread(() =>
            {
                using (MainForm mainForm = Start(null))
                {
                    Assert.True(mainForm.Visible);
                }
                // With no settings file, the first window stores defaults: the member card is
                // disabled and the password is "admin".
                Assert.True(LoadSetting().MemberCardSetting.IsDisabled);
                Assert.Equal("admin", LoadSetting().AdminPassword);

                Setting setting = new Setting();
                setting.AdminPassword = "later";
                using (MainForm mainForm = Start(setting))
                {
                    // Only the password dialog appears, so "later" was accepted rather than the
                    // default.
                    Assert.Equal(new[] { "请输入管理员密码" }, Exit(mainForm, "later"));
                }
                // Exiting did not overwrite the stored password with a default.
                Assert.Equal("later", LoadSetting().AdminPassword);
            });
        }

        [Fact]
        public void OptionsAreStoredAndInForceAtTheNextStart()
        {
            Dialogs.OnOwnThread(() =>
            {
                // Second answer, for the dialog that the accepted password opens: unchecking
                // disabledChk enables the member card before the dialog's AcceptButton stores it.
                Action<Form> enableCard = form =>
                {
                    ((CheckBox)form.Controls.Find("disabledChk", true)[0]).Checked = false;
                    form.AcceptButton.PerformClick();
                };
                Setting setting = new Setting();
                // An empty type name, which the assertions below expect to be filled in with the
                // HCE type by the time the options are stored.
                setting.MemberCardSetting.MemberCardTypeName = "";
                using (MainForm mainForm = Start(setting))
                using (Dialogs dialogs = new Dialogs(Dialogs.Password("admin"), enableCard))
                {
                    Dialogs.ClickMenu(mainForm, 1, 0);
                    Assert.Equal(new[] { "请输入管理员密码", "选项" }, dialogs.Titles);
                }
                MemberCardSetting memberCardSetting = LoadSetting().MemberCardSetting;
                Assert.False(memberCardSetting.IsDisabled);
                Assert.Equal("HCE", memberCardSetting.MemberCardTypePath);
                Assert.Equal("北京华昌", memberCardSetting.MemberCardTypeName);

                // Built without Start, so Setting.xml is kept and the new window starts with the
                // member card enabled. The Send below only succeeds if that start launched the
                // service.
                using (MainForm mainForm = new MainForm())
                {
                    mainForm.Show();
                    Assert.StartsWith("<MemberCardResponse>", MemberCardServiceTests.Send("<Request type=\"ReadMemberCard\"><RequestID>0</RequestID></Request>"));
                    Assert.Equal(new[] { "请输入管理员密码" }, Exit(mainForm, "admin"));
                }
            });
        }

        [Fact]
        public void WrongPasswordShowsAMessageAndOpensNothing()
        {
            Dialogs.OnOwnThread(() =>
            {
                using (MainForm mainForm = Start(new Setting()))
                using (Dialogs dialogs = new Dialogs(Dialogs.Password("wrong")))
                {
                    Dialogs.ClickMenu(mainForm, 1, 0);
                    // With "wrong", a 消息 box follows the password dialog and, with no answer left,
                    // is closed; the options dialog never appears among the titles.
                    Assert.Equal(new[] { "请输入管理员密码", "消息" }, dialogs.Titles);
                }
            });
        }

        [Fact]
        public void ChangedPasswordIsAskedForAfterARestart()
        {
            Dialogs.OnOwnThread(() =>
            {
                Action<Form> change = form =>
                {
                    form.Controls.Find("newPasswordTxt", true)[0].Text = "secret";
                    // Fill types the confirmation and clicks okBtn after the new password has been
                    // set directly.
                    Dialogs.Fill(form, "confirmPasswordTxt", "secret", "okBtn");
                };
                using (MainForm mainForm = Start(new Setting()))
                using (Dialogs dialogs = new Dialogs(Dialogs.Password("admin"), change))
                {
                    Dialogs.ClickMenu(mainForm, 1, 1);
                    Assert.Equal(new[] { "请输入管理员密码", "更改管理员密码" }, dialogs.Titles);
                }

                // A fresh window on the stored file must now reject "admin", showing a 消息 box and
                // staying open, so the same window can be exited again with "secret".
                using (MainForm mainForm = new MainForm())
                {
                    mainForm.Show();
                    Assert.Equal(new[] { "请输入管理员密码", "消息" }, Exit(mainForm, "admin"));
                    Assert.Equal(new[] { "请输入管理员密码" }, Exit(mainForm, "secret"));
                }
            });
        }

        [Fact]
        public void PasswordsThatDoNotMatchAreNotStored()
        {
            Dialogs.OnOwnThread(() =>
            {
                Action<Form> change = form =>
                {
                    form.Controls.Find("newPasswordTxt", true)[0].Text = "one";
                    Dialogs.Fill(form, "confirmPasswordTxt", "two", "okBtn");
                    // Dialogs answers each form only once. After the mismatch message is closed,
                    // the change dialog stays open until this Close, and without it ClickMenu
                    // would not return.
                    form.Close();
                };
                using (MainForm mainForm = Start(new Setting()))
                using (Dialogs dialogs = new Dialogs(Dialogs.Password("admin"), change))
                {
                    Dialogs.ClickMenu(mainForm, 1, 1);
                    Assert.Equal(new[] { "请输入管理员密码", "更改管理员密码", "消息" }, dialogs.Titles);
                }
                // The mismatched pair left the stored password at its default.
                Assert.Equal("admin", LoadSetting().AdminPassword);
            });
        }

        [Fact]
        public void AboutShowsAboutForm()
        {
            Dialogs.OnOwnThread(() =>
            {
                using (MainForm mainForm = Start(new Setting()))
                using (Dialogs dialogs = new Dialogs())
                {
                    // There are no answers, so the about dialog is closed by the Dialogs default
                    // as soon as the timer sees it.
                    Dialogs.ClickMenu(mainForm, 2, 1);
                    Assert.Equal(new[] { "关于" }, dialogs.Titles);
                }
            });
        }

        [Fact]
        public void ClosingNeedsTheRightPassword()
        {
            Dialogs.OnOwnThread(() =>
            {
                using (MainForm mainForm = Start(new Setting()))
                {
                    // A wrong password at 文件 → 退出 shows a 消息 box and leaves the window open.
                    Assert.Equal(new[] { "请输入管理员密码", "消息" }, Exit(mainForm, "wrong"));
                    using (Dialogs cancel = new Dialogs())
                    {
                        // Closing the window directly also asks for the password. The Dialogs
                        // default closes that prompt unanswered, and the window must stay visible.
                        mainForm.Close();
                        Assert.Equal(new[] { "请输入管理员密码" }, cancel.Titles);
                    }
                    Assert.True(mainForm.Visible);

                    Assert.Equal(new[] { "请输入管理员密码" }, Exit(mainForm, "admin"));
                    // The right password closes and disposes the window, so the outer using then
                    // disposes an already disposed form.
                    Assert.True(mainForm.IsDisposed);
                }
            });
        }
    }
}
