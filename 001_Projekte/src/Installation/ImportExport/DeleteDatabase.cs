/*
 * Deletes a company's database objects by running an SQL script embedded in this assembly. It
 * builds a connection string from the company data's server and login info, loads the script,
 * swaps in the company's table names, and runs it in one transaction that commits on success or
 * rolls back on error.
 */
using System;
using System.Text;
using DBAL;
using DAL.Firmendaten;
using System.Data.SqlClient;
using System.IO;
using System.Data;
using System.Reflection;


namespace DAL.ImportExport
{
    public class DeleteDatabase
    {
        private FirmenDaten _FirmenDaten = null;

        public DeleteDatabase(FirmenDaten fd)
        {


            _FirmenDaten = fd;
        }

        public void ExecuteDelete()
        {
            //Connection erstellen

            ServerConnectionInfo sci = this._FirmenDaten.Database.ServerConnection.Info;
            // The cast needs the login info to be a UserInfo; the 300-second timeout covers
            // opening the connection.
            string connectionString = "user id=" + ((UserInfo)sci.LoginInfo).LoginName + ";password=" + sci.LoginInfo.Password +
                ";server=" + sci.Server + ";database=" + sci.Database + ";Connect Timeout=300";

            ServerConnection connection = new ServerConnection(new DBAL.SQL.Client.SqlConnection(connectionString));
            connection.Open();


            //Datei lesen
            Assembly assembly = Assembly.GetExecutingAssembly();
            // The resource name is the assembly name plus the script's folder path joined by dots,
            // so moving or renaming the script file changes it.
            String file = assembly.GetName().Name + ".SqlScripts.DeleteDatabase.sql";

            StreamReader reader = new StreamReader(assembly.GetManifestResourceStream(file), ASCIIEncoding.Default);
            string execute = reader.ReadToEnd();

            //Tabellenanme Ersetzen
            execute = _FirmenDaten.Tabellennamen.ReplaceTablenames(execute); 


            //Transaction Starten
            IDbTransaction transaction = null;
            transaction = connection.BeginTransaction();
            try
                {
                    //SQL Datei ausführen
                    connection.ExecuteSQLScript(execute, transaction);

                    //Transaction committen
                    if (transaction != null) transaction.Commit();
                }
                catch (Exception ex)
                {
                    // The rollback undoes every statement the script already ran, so a failure
                    // leaves no partial deletion behind.
                    if (transaction != null) transaction.Rollback();
                    throw ex;
                }
                finally
                {
                    // Runs after both commit and rollback, so the connection is closed either way.
                    connection.Close();
                }
        }
    }
}
