using System;
using System.Drawing;
using System.Windows.Forms;

namespace DBAL.Forms
{
	/// <summary>
	/// Symbol im Infobereich der Taskleiste, dessen Text die Verbindung zum Datenbankserver zeigt
	/// (Server, Datenbank, Benutzer).
	/// </summary>
	public class ServerConnectionInfoNotifyIcon
	{
		private ServerConnection _ServerConnection;
		private NotifyIcon _NotifyIcon;

		public ServerConnectionInfoNotifyIcon(ServerConnection ServerConnection)
		{
			_ServerConnection = ServerConnection;

			_NotifyIcon = new NotifyIcon();
			_NotifyIcon.Icon = SystemIcons.Application;
			_NotifyIcon.MouseMove += new MouseEventHandler(NotifyIcon_MouseMove);
			TextAktualisieren();
			_NotifyIcon.Visible = true;
		}

		public NotifyIcon NotifyIcon
		{
			get { return _NotifyIcon; }
		}

		// Die Verbindung wird erst nach dem Anlegen eingestellt: der Text wird beim Zeigen auf das Symbol erneuert
		private void NotifyIcon_MouseMove(object sender, MouseEventArgs e)
		{
			TextAktualisieren();
		}

		private void TextAktualisieren()
		{
			ServerConnectionInfo Info = _ServerConnection.Info;
			string Text;

			if(Info == null)
				Text = "Keine Datenbankverbindung";
			else
				Text = "Server: " + Info.Server + "\nDatenbank: " + Info.Database +
					"\nBenutzer: " + (Info.LoginInfo == null ? "" : Info.LoginInfo.LoginName);

			// Der Text eines NotifyIcon hat höchstens 63 Zeichen
			if(Text.Length > 63)
				Text = Text.Substring(0, 63);

			_NotifyIcon.Text = Text;
		}
	}
}
