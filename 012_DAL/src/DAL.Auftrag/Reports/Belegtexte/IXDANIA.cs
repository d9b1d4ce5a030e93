/*
 * Picks the report class for a document print by searching the project switch for fixed key words
 * and passes every argument on unchanged. Both public overloads lead to one private method. The
 * tests run in a fixed order, and the first key word found decides the class. The only difference
 * between the overloads is whether a logo flag reaches the chosen class's constructor.
 */
using System;
using System.Data;
using DAL.Common.Reports;
using DAL.Konfiguration;

namespace DAL.Auftrag.Reports
{
	/// <summary>
	/// Erzeugt den Druck eines Belegs (Angebot, Auftragsbestätigung, Lieferschein, Rechnung, Bestellung, ...)
	/// im Layout des Projekts der Firma: der übergebene Projektschalter (Wert der Konstante 'PRJSCHALTER' 99)
	/// wählt es aus, ohne eigenes Layout druckt Standard_IXDANIA. Ohne Firmenlogo_drucken gilt die
	/// Belegeinstellung der Firma.
	/// </summary>
	public class IXDANIA
	{
		/// <summary>
		/// The class only offers static factory methods, so it is never instantiated.
		/// </summary>
		private IXDANIA()
		{
		}

		/// <summary>
		/// Without a logo choice, each layout is built with its constructor that takes no logo
		/// flag, so the firm's own document setting applies there.
		/// </summary>
		public static MLReport Create(DAL.Firmendaten.FirmenDaten fd, DataSet dsBeleg, Belegart _Belegart, Drucker Drucker, string Projektschalter)
		{
			return Create(fd, dsBeleg, _Belegart, Drucker, Projektschalter, false, false);
		}

		/// <summary>
		/// An explicit logo choice sets LogoVorgegeben, so the flag reaches the layout's
		/// six-argument constructor.
		/// </summary>
		public static MLReport Create(DAL.Firmendaten.FirmenDaten fd, DataSet dsBeleg, Belegart _Belegart, Drucker Drucker, string Projektschalter, bool Firmenlogo_drucken)
		{
			return Create(fd, dsBeleg, _Belegart, Drucker, Projektschalter, true, Firmenlogo_drucken);
		}

		private static MLReport Create(DAL.Firmendaten.FirmenDaten fd, DataSet dsBeleg, Belegart _Belegart, Drucker Drucker, string Projektschalter,
			bool LogoVorgegeben, bool Firmenlogo_drucken)
		{
			// Upper-casing makes the search case-insensitive, and IndexOf matches the key word
			// anywhere in the switch. For example, "Fliesen-Neu" contains FLIESEN and selects the
			// first layout.
			string Projekt = Projektschalter.ToUpper();

			if(Projekt.IndexOf("FLIESEN") != -1)
				return LogoVorgegeben ? new Fliesen_IXDANIA(fd, dsBeleg, _Belegart, Drucker, Projektschalter, Firmenlogo_drucken)
					: new Fliesen_IXDANIA(fd, dsBeleg, _Belegart, Drucker, Projektschalter);
			// The order of these tests matters: a switch holding two key words gets the layout
			// tested first.
			if(Projekt.IndexOf("SELSATRO") != -1)
				return LogoVorgegeben ? new Selsatro_IXDANIA(fd, dsBeleg, _Belegart, Drucker, Projektschalter, Firmenlogo_drucken)
					: new Selsatro_IXDANIA(fd, dsBeleg, _Belegart, Drucker, Projektschalter);
			if(Projekt.IndexOf("SELLERO") != -1)
				return LogoVorgegeben ? new SELLERO_IXDANIA(fd, dsBeleg, _Belegart, Drucker, Projektschalter, Firmenlogo_drucken)
					: new SELLERO_IXDANIA(fd, dsBeleg, _Belegart, Drucker, Projektschalter);
			if(Projekt.IndexOf("TELRIREX") != -1)
				return LogoVorgegeben ? new TelrirexIXDANIA(fd, dsBeleg, _Belegart, Drucker, Projektschalter, Firmenlogo_drucken)
					: new TelrirexIXDANIA(fd, dsBeleg, _Belegart, Drucker, Projektschalter);
			if(Projekt.IndexOf("VALDAREL") != -1)
				return LogoVorgegeben ? new Valdarel_IXDANIA(fd, dsBeleg, _Belegart, Drucker, Projektschalter, Firmenlogo_drucken)
					: new Valdarel_IXDANIA(fd, dsBeleg, _Belegart, Drucker, Projektschalter);
			if(Projekt.IndexOf("VELNOLOR") != -1)
				return LogoVorgegeben ? new Velnolor_IXDANIA(fd, dsBeleg, _Belegart, Drucker, Projektschalter, Firmenlogo_drucken)
					: new Velnolor_IXDANIA(fd, dsBeleg, _Belegart, Drucker, Projektschalter);

			// No key word found, so the standard layout prints.
			return LogoVorgegeben ? new Standard_IXDANIA(fd, dsBeleg, _Belegart, Drucker, Projektschalter, Firmenlogo_drucken)
				: new Standard_IXDANIA(fd, dsBeleg, _Belegart, Drucker, Projektschalter);
		}
	}
}
