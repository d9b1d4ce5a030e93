/*
 * Screen that deletes the inventory data of one key date. InitViewLists loads the available key
 * dates into a drop-down and disables the panel when there are none; Delete_Click, bound to F7,
 * asks for confirmation, runs InventurLöschenSQLCommand for the selected date and shows the
 * returned count.
 */
namespace DAL.Inventur.Forms {
    using System;
    using System.Data;
    using System.Windows.Forms;
    using Common.Forms;
    using Firmendaten;
    using DAL.Inventur.DBAL;
    using Stammdaten;
    using Teslab.AutoScalePanel;

    public class InventurLöschenControl : ControlBaseFirmenDaten {
        protected Label label5;
        protected ComboBox ComboBoxInventurstichtag;
        protected Label LabelQueryResult;
        protected AutoScalePanel Panel;

        public InventurLöschenControl() : base(null) {
            InitializeComponent();
        }

        public InventurLöschenControl(FirmenDaten fd) : base(fd) {
            InitializeComponent();
            AddMenuItem("Löschen", new EventHandler(Delete_Click), Shortcut.F7);
        }

        /// <summary>
        /// Clearing first keeps repeated calls from duplicating dates; only the date part of each
        /// row's first column is kept, and the reader is closed before the selection is set.
        /// </summary>
        public override void InitViewLists() {
            ComboBoxInventurstichtag.Items.Clear();
            var command = new InventurStichtageCommand(((FirmenStammdaten)_FirmenDaten).Database.ServerConnection, ((FirmenStammdaten)_FirmenDaten).Tabellennamen);
            var reader = command.ExecuteReader();
            while (reader.Read()) {
                ComboBoxInventurstichtag.Items.Add(reader.GetDateTime(0).Date);
            }
            reader.Close();
            if (ComboBoxInventurstichtag.Items.Count > 0) ComboBoxInventurstichtag.SelectedIndex = 0;
            UpdateView();
        }

        /// <summary>
        /// With no dates the whole panel is disabled, so no date can be picked.
        /// </summary>
        public override void UpdateView() {
            Panel.Enabled = ComboBoxInventurstichtag.Items.Count > 0;
        }

        private void InitializeComponent() {
            Panel = new AutoScalePanel();
            LabelQueryResult = new Label();
            ComboBoxInventurstichtag = new ComboBox();
            label5 = new Label();
            Panel.SuspendLayout();
            SuspendLayout();

            Panel.Controls.AddRange(new Control[] { LabelQueryResult, ComboBoxInventurstichtag, label5 });
            Panel.Dock = DockStyle.Top;
            Panel.Name = "Panel";
            Panel.Size = new System.Drawing.Size(704, 72);
            Panel.TabIndex = 5;
            LabelQueryResult.Location = new System.Drawing.Point(16, 40);
            LabelQueryResult.Name = "LabelQueryResult";
            LabelQueryResult.Size = new System.Drawing.Size(680, 21);
            LabelQueryResult.TabIndex = 141;
            ComboBoxInventurstichtag.DropDownStyle = ComboBoxStyle.DropDownList;
            ComboBoxInventurstichtag.Location = new System.Drawing.Point(232, 8);
            ComboBoxInventurstichtag.Name = "ComboBoxInventurstichtag";
            ComboBoxInventurstichtag.Size = new System.Drawing.Size(184, 24);
            ComboBoxInventurstichtag.TabIndex = 81;
            label5.Location = new System.Drawing.Point(16, 8);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(200, 21);
            label5.TabIndex = 29;
            label5.Text = "Inventurstichtag";
            Controls.AddRange(new Control[] { Panel });
            HeaderText = "Löschen von Inventurdaten";
            Name = "LöschenControl";
            ProgID = "XXX";
            Size = new System.Drawing.Size(704, 80);
            Panel.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// Does nothing without a selection; the confirmation defaults to the second button, No, so
        /// pressing Enter cancels.
        /// </summary>
        protected virtual void Delete_Click(object sender, EventArgs e) {
            if (ComboBoxInventurstichtag.SelectedItem != null) {
                DateTime inventurstichtag = (DateTime)ComboBoxInventurstichtag.SelectedItem;
                var result = MessageBox.Show(null, "Sollen die Inventurdaten vom " + inventurstichtag.ToLongDateString() + " tatsächlich gelöscht werden?", "Sicherheitsabfrage", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (result == DialogResult.No) return;

                var deleteCommand = new InventurLöschenSQLCommand(((FirmenStammdaten)_FirmenDaten).Database.ServerConnection, ((FirmenStammdaten)_FirmenDaten).Tabellennamen, inventurstichtag);
                // The command's scalar is shown as the number of deleted rows and must be an int
                // for the cast.
                var rowsAffected = (int)deleteCommand.ExecuteScalar();
                LabelQueryResult.Text = "Es wurden " + rowsAffected.ToString() + " Einträge gelöscht.";
            }
        }
    }
}
