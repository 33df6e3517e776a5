// Opens the real Wizard and reaches its private members by name, for the form tests.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Google.Apis.Auth.OAuth2.Responses;
using Google.Apis.Util.Store;
using QuadeRio;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class WizardHost
{
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    public static Wizard Open()
    {
        var wizard = new Wizard();
        wizard.Show();
        Pump();
        return wizard;
    }

    public static void Pump(int milliseconds = 50)
    {
        DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
        do
        {
            Application.DoEvents();
            Thread.Sleep(5);
        } while (DateTime.Now < end);
    }

    /// <summary>Pumps until the condition holds or the time is up.</summary>
    public static bool PumpUntil(Func<bool> condition, int milliseconds = 20000)
    {
        DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
        while (!condition() && DateTime.Now < end)
            Pump(20);
        return condition();
    }

    public static IEnumerable<TreeNode> Flatten(TreeNode node)
    {
        return new[] { node }.Concat(node.Nodes.Cast<TreeNode>().SelectMany(Flatten));
    }

    /// <summary>
    /// A Gmail sign-in's token for the user, as the browser sign-in leaves it in the token folder.
    /// </summary>
    public static void StoreGmailToken(string folder, string user)
    {
        new FileDataStore(folder, true).StoreAsync(user, new TokenResponse { AccessToken = "token", ExpiresInSeconds = 3600, IssuedUtc = DateTime.UtcNow }).Wait();
    }

    public static T Get<T>(object target, string name)
    {
        Type type = target.GetType();
        FieldInfo field = type.GetField(name, All);
        if (field != null)
            return (T)field.GetValue(target);
        return (T)type.GetProperty(name, All).GetValue(target);
    }

    public static void Set(object target, string name, object value)
    {
        Type type = target.GetType();
        FieldInfo field = type.GetField(name, All);
        if (field != null)
            field.SetValue(target, value);
        else
            type.GetProperty(name, All).SetValue(target, value);
    }

    public static object Call(object target, string name, params object[] args)
    {
        try
        {
            return target.GetType().GetMethod(name, All).Invoke(target, args);
        }
        catch (TargetInvocationException e)
        {
            throw e.InnerException;
        }
    }

    /// <summary>
    /// Answers every message box that opens on this thread while the returned scope lives, and
    /// collects their texts.
    /// </summary>
    public static MessageBoxes AnswerMessageBoxes(DialogResult answer = DialogResult.OK)
    {
        return new MessageBoxes(answer);
    }

    public sealed class MessageBoxes : IDisposable
    {
        public readonly List<string> Texts = new List<string>();
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };

        public MessageBoxes(DialogResult answer)
        {
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in new List<Form>(EnumerateForms()))
                {
                    if (form is Wizard || !form.Modal)
                        continue;
                    Texts.Add(TextOf(form));
                    form.DialogResult = answer;
                }
            };
            timer.Start();
        }

        static IEnumerable<Form> EnumerateForms()
        {
            foreach (Form form in Application.OpenForms)
                yield return form;
        }

        static string TextOf(Control control)
        {
            string text = control.Text;
            foreach (Control child in control.Controls)
                text += "|" + TextOf(child);
            return text;
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
        }
    }
}

static class SignIn
{
    /// <summary>
    /// Chooses the source, types into the login boxes and presses the sign-in button, as a user
    /// does; returns once the check and the folder tree have finished.
    /// </summary>
    public static string As(QuadeRio.Wizard wizard, int sourceId, string server, int port, string user, string password)
    {
        WizardHost.Get<ComboBox>(wizard, "cmbSourceList").SelectedIndex = sourceId;
        WizardHost.Get<TabControl>(wizard, "wizardTabControl").SelectedTab = WizardHost.Get<TabPage>(wizard, "loginTabPage");
        WizardHost.Get<TextBox>(wizard, "serverHostTextBox").Text = server;
        WizardHost.Get<TextBox>(wizard, "serverPortTextBox").Text = port.ToString();
        WizardHost.Get<TextBox>(wizard, "sourceEmailTextBox").Text = user;
        WizardHost.Get<TextBox>(wizard, "sourcePasswordTextBox").Text = password;
        WizardHost.Pump();
        WizardHost.Get<Button>(wizard, "sourceLoginButton").PerformClick();
        Label status = WizardHost.Get<Label>(wizard, "loginStatusLabel");
        WizardHost.PumpUntil(() =>
        {
            Thread tree = WizardHost.Get<Thread>(wizard, "treeLoadThread");
            return status.Text != "Checking..." && (tree == null || !tree.IsAlive);
        });
        WizardHost.Pump();
        return status.Text;
    }
}
