using System;
using System.Data;
using DAL.Common.DBAL;
using DBAL.SQL.Client;

namespace DAL.Artikel.DBAL
{
	/// <summary>
	/// Richtet INSERT und UPDATE (nach der ID) eines DataAdapters für eine Tabelle ein; die Parameter
	/// heißen wie die Spalten (@Spalte) und nehmen ihren Wert aus der Spalte der Zeile.
	/// </summary>
	internal class Schreibbefehle
	{
		internal static void Einrichten(DataAdapterBase da, string Tabelle, string[] Spalten, SqlDbType[] Typen)
		{
			string Namen = "";
			string Werte = "";
			string Zuweisungen = "";
			for(int i = 0; i < Spalten.Length; i++)
			{
				Namen += (i == 0 ? "" : ", ") + "[" + Spalten[i] + "]";
				Werte += (i == 0 ? "" : ", ") + "@" + Spalten[i];
				if(Spalten[i] != "ID")
					Zuweisungen += (Zuweisungen == "" ? "" : ", ") + "[" + Spalten[i] + "] = @" + Spalten[i];
			}
			da.InsertCommand.CommandText = "INSERT INTO [" + Tabelle + "] (" + Namen + ") VALUES (" + Werte + ")";
			da.UpdateCommand.CommandText = "UPDATE [" + Tabelle + "] SET " + Zuweisungen + " WHERE [ID] = @ID";
			for(int i = 0; i < Spalten.Length; i++)
			{
				da.InsertCommand.Parameters.Add(new SqlParameter("@" + Spalten[i], Typen[i], 0, Spalten[i]));
				da.UpdateCommand.Parameters.Add(new SqlParameter("@" + Spalten[i], Typen[i], 0, Spalten[i]));
			}
		}
	}
}
