/*
 * Base dialog for creating or changing a database user. It lays out name and password, leaves an
 * options panel for subclasses to fill, and saves through a UserManager when OK is pressed. A
 * subclass supplies NewUser and may override InitData and UpdateUser. SaveUser calls NewUser only
 * when no user was loaded, then UpdateUser, then the manager's AddUser or EditUser according to
 * mode. The dialog closes with OK only when that call returns true.
 */
using System.Windows.Forms;
using Cymevio.Business.Logic.Logic;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Data.User;
using Cymevio.Database.Logic.User;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Win.User
{
    /// <summary>
    /// Shared form of the user dialogs: name and password, the engine's own options, and OK,
    /// which creates (Mode.New) or alters (Mode.Edit) the user through the UserManager.
    /// </summary>
    public abstract class UserManagerForm : Form
    {
        protected readonly DatabaseProvider provider;
        protected readonly UserManager userManager;
        /// <summary>
        /// Not readonly: a subclass can switch it to Edit after construction, which makes InitData
        /// lock the name and makes SaveUser call EditUser. The title is set only in the
        /// constructor, so a subclass that switches mode sets its own title.
        /// </summary>
        protected Mode mode;
        protected readonly IMessageService ims;
        protected readonly TextBox nameText = new TextBox { Width = 220 };
        protected readonly TextBox passwordText = new TextBox { Width = 220, UseSystemPasswordChar = true };
        /// <summary>
        /// Subclasses fill it through AddOption or directly; it fills the space between the top and
        /// bottom panels.
        /// </summary>
        protected readonly FlowLayoutPanel optionsPanel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };

        protected UserManagerForm(DatabaseProvider provider, UserManager userManager, Mode mode, IMessageService ims)
        {
            this.provider = provider;
            this.userManager = userManager;
            this.mode = mode;
            this.ims = ims;
            Text = mode == Mode.Edit ? "Edit User" : "New User";
            Width = 420;
            Height = 420;
            StartPosition = FormStartPosition.CenterParent;

            var top = new TableLayoutPanel { Dock = DockStyle.Top, Height = 64, ColumnCount = 2 };
            top.Controls.Add(new Label { Text = "User", AutoSize = true });
            top.Controls.Add(nameText);
            top.Controls.Add(new Label { Text = "Password", AutoSize = true });
            top.Controls.Add(passwordText);
            var bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK" };
            ok.Click += delegate
            {
                if (SaveUser())
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            };
            bottom.Controls.Add(cancel);
            bottom.Controls.Add(ok);
            // The Fill panel is added before the docked panels, so those take their edges and the
            // options get the rest.
            Controls.Add(optionsPanel);
            Controls.Add(bottom);
            Controls.Add(top);
            CancelButton = cancel;
        }

        public DbUser User { get; protected set; }

        /// <summary>
        /// Reads trimmed, so "  bob " yields "bob"; SaveUser treats an empty result as nothing to
        /// save.
        /// </summary>
        public string UserName
        {
            get { return nameText.Text.Trim(); }
            set { nameText.Text = value; }
        }

        /// <summary>
        /// Unlike the name, the password is passed on untrimmed.
        /// </summary>
        public string Password
        {
            get { return passwordText.Text; }
            set { passwordText.Text = value; }
        }

        /// <summary>
        /// The engine's user object for a new user.
        /// </summary>
        protected abstract DbUser NewUser();

        /// <summary>
        /// Keeps the given object as User, so a later save updates it instead of making a new one.
        /// In Edit mode the name becomes read-only; in New mode it stays editable.
        /// </summary>
        public virtual void InitData(DbUser user)
        {
            User = user;
            nameText.Text = user.UserName;
            nameText.ReadOnly = mode == Mode.Edit;
        }

        /// <summary>
        /// Takes the form's values into the user object.
        /// </summary>
        protected virtual void UpdateUser()
        {
            User.UserName = UserName;
            User.UserPassword = passwordText.Text;
        }

        /// <summary>
        /// Returns false without touching User when the trimmed name is empty. A loaded user is
        /// reused, and NewUser runs only when none was loaded. The result is the manager's own
        /// answer.
        /// </summary>
        public bool SaveUser()
        {
            if (UserName.Length == 0)
                return false;
            if (User == null)
                User = NewUser();
            UpdateUser();
            return mode == Mode.Edit ? userManager.EditUser(User) : userManager.AddUser(User);
        }

        /// <summary>
        /// Adds a check box to the options panel below any earlier ones and returns it for the
        /// subclass to keep and read.
        /// </summary>
        protected CheckBox AddOption(string text)
        {
            var check = new CheckBox { Text = text, AutoSize = true };
            optionsPanel.Controls.Add(check);
            return check;
        }
    }
}
