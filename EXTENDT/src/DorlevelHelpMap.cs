/*
 * Maps upper-case function names to the resource names of their help entries, using one fixed
 * sorted table and a lookup that returns an empty string for anything it cannot map.
 * ResHelper.getRes calls getHelpResName first and then reads the resource under the returned name,
 * so this table decides which help text, if any, a function gets. Keys use ASCII capitals and
 * underscores. Most values repeat the key in title case, some with the Turkish dotless ı, while a
 * few keys map to an empty string and so act like unknown names.
 */
using System.Collections.Generic;

namespace EXTEND_T
{
    /// <summary>
    /// Static and holds no state beyond the read-only table, so callers need no setup and no
    /// instance.
    /// </summary>
    public static class DorlevelHelpMap
    {

        /// <summary>
        /// Returns the help resource name for fncName, or an empty string when the name is null,
        /// empty or not a key. For example, "STOK_KODU" gives "Stok_Kodu", while "stok_kodu" gives
        /// "" because the table's comparer matches case exactly.
        /// </summary>
        public static string getHelpResName(string fncName) {
			// The empty-string test runs first so that null never reaches ContainsKey, which
			// throws ArgumentNullException for a null key on a SortedDictionary.
			if (!string.IsNullOrEmpty(fncName) && dorlevelHlpMap != null && dorlevelHlpMap.ContainsKey(fncName)) {
				// Reads the value with a second tree lookup. An entry whose value is "" returns
				// the same result as a missing key.
				return dorlevelHlpMap[fncName];
			}
            // Every miss gives "" rather than null, so callers can pass the result on without a
            // null check.
            return "";
		}
		/// <summary>
		/// Built once when the type is first used and not changed afterwards: readonly fixes the
		/// reference, and no code here adds or removes entries. SortedDictionary keeps the keys
		/// ordered with the default string comparer, which compares by the current culture, and
		/// each lookup costs O(log n). Adding a function means adding one pair here. A duplicate
		/// key in the initializer throws during type initialization, and every later call to this
		/// class then fails with TypeInitializationException.
		/// </summary>
		private static readonly SortedDictionary<string, string> dorlevelHlpMap = new SortedDictionary<string, string>
		{
			{"BELGE_SAHA", "Belge_Saha"},
			{"BSENCEK_CIROTUT", "Bsencek_Cirotut"},
			{"BSENCEK_GENTUT", "Bsencek_Gentut"},
			{"BSENCEK_NO", "Bsencek_No"},
			{"BSENCEK_ODENMEMIS", "Bsencek_Odenmemis"},
			{"BSENCEK_SAHA", "Bsencek_Saha"},
			{"CARI_ALACTUT", "Cari_Alacaktut"},
			{"CARI_BAKIYE", "Cari_Bakiye"},
			{"CARI_BORCTUT", "Cari_Borctut"},
			{"CARI_KODU", "Cari_Kodu"},
			{"CARI_SAHA", "Cari_Saha"},
			{"CARI_TOTALACTUT", "Cari_Totalacaktut"},
			{"CARI_TOTBAKIYE", "Cari_Totbakiye"},
			{"CARI_TOTBORCTUT", "Cari_Totborctut"},
			{"CARI_YASLANDIR", "Cari_Yaslandır"},
			{"DET_CARI_KODU", "Det_Cari_Kodu"},
			{"DET_MUH_KODU", "Det_Muh_Kodu"},
			{"DET_STOK_KODU", "Det_Stok_Kodu"},
			{"DOVIZ_ALIS", "Doviz_Alıs"},
			{"DOVIZ_EFFALIS", "Doviz_Effalıs"},
			{"DOVIZ_EFFSATIS", "Doviz_Effsatıs"},
			{"DOVIZ_ISIM", "Doviz_Isim"},
			{"DOVIZ_ORTALIS", "Doviz_Ortalıs"},
			{"DOVIZ_ORTEFFALIS", "Doviz_Orteffalıs"},
			{"DOVIZ_ORTEFFSATIS", "Doviz_Orteffsatıs"},
			{"DOVIZ_ORTSATIS", "Doviz_Ortsatıs"},
			{"DOVIZ_SATIS", "Doviz_Satıs"},
			{"DOVSTOK_TOTMALIYET", "Dovstok_Totmaliyet"},
			{"ESNEK_MUSSIP_BAKIYE_MIK", "Esnek_Mussip_Bakiye_Mik"},
			{"ESNEK_MUSSIP_BAKIYE_TUT", "Esnek_Mussip_Bakiye_Tut"},
			{"ESNEK_MUSSIP_SIPMIK", "Esnek_Mussip_Sipmik"},
			{"ESNEK_MUSSIP_SIPTUT", "Esnek_Mussip_Siptut"},
			{"ESNEK_MUSSIP_TESMIK", "Esnek_Mussip_Tesmik"},
			{"ESNEK_MUSSIP_TESTUT", "Esnek_Mussip_Testut"},
			{"ESNEK_RECETE_GETIR", "Esnek_Recete_Getir"},
			{"ESNEK_SATSIP_BAKIYE_MIK", "Esnek_Satsip_Bakiye_Mik"},
			{"ESNEK_SATSIP_BAKIYE_TUT", "Esnek_Satsip_Bakiye_Tut"},
			{"ESNEK_SATSIP_SIPMIK", "Esnek_Satsip_Sipmik"},
			{"ESNEK_SATSIP_SIPTUT", "Esnek_Satsip_Siptut"},
			{"ESNEK_SATSIP_TESMIK", "Esnek_Satsip_Tesmik"},
			{"ESNEK_SATSIP_TESTUT", "Esnek_Satsip_Testut"},
			{"ESNEK_STOK_BAKIYE", "Esnek_Stok_Bakiye"},
			{"ESNEK_STOK_CIKMIK", "Esnek_Stok_Cıkmik"},
			{"ESNEK_STOK_CIKTUT", "Esnek_Stok_Cıktut"},
			{"ESNEK_STOK_GIRMIK", "Esnek_Stok_Girmik"},
			{"ESNEK_STOK_GIRTUT", "Esnek_Stok_Girtut"},
			{"ESNEK_STOK_LOKALDEPOBAKIYE", "Esnek_Stok_Lokaldepobakiye"},
			{"ESNEK_STOK_LOKALDEPOTOPCIKMIK", "Esnek_Stok_Lokaldepotopcikmik"},
			{"ESNEK_STOK_LOKALDEPOTOPGIRMIK", "Esnek_Stok_Lokaldepotopgirmik"},
			{"ESNEK_STOK_TOTCIKMIK", "Esnek_Stok_Totcıkmik"},
			{"ESNEK_STOK_TOTCIKTUT", "Esnek_Stok_Totcıktut"},
			{"ESNEK_STOK_TOTGIRMIK", "Esnek_Stok_Totgirmik"},
			{"ESNEK_STOK_TOTGIRTUT", "Esnek_Stok_Totgirtut"},
			{"ESNEK_STOKCARI_ALMIK", "Esnek_Stokcari_Almik"},
			{"ESNEK_STOKCARI_ALTUT", "Esnek_Stokcari_Altut"},
			{"ESNEK_STOKCARI_KARMIK", ""},
			{"ESNEK_STOKCARI_SATMIK", "Esnek_Stokcari_Satmik"},
			{"ESNEK_STOKCARI_SATTUT", "Esnek_Stokcari_Sattut"},
			{"ESNEK_YAPILANDIRMA_KODU", "Esnek_Yapılandırma_Kodu"},
			{"ESNEK_YAPILANDIRMA_SAHA", "Esnek_Yapılandırma_Saha"},
			{"KASA_GELIR", "Kasa_Gelir"},
			{"KASA_GIDER", "Kasa_Gider"},
			{"NORVINO_OKU", ""},
			{"MALIYET_KODU", "Maliyet_Kodu"},
			{"MALIYET_SAHA", "Maliyet_Saha"},
			{"MSENCEK_CIROTUT", "Msencek_Cirotut"},
			{"MSENCEK_GENTUT", "Msencek_Gentut"},
			{"MSENCEK_NO", "Msencek_No"},
			{"MSENCEK_PORTFOYTUT", "Msencek_Portfoytut"},
			{"MSENCEK_SAHA", "Msencek_Saha"},
			{"MSENCEK_TAHSILTUT", "Msencek_Tahsiltut"},
			{"MSENCEK_TEMTUT", "Msencek_Temtut"},
			{"MUH_ALACTOP", "Muh_Alactop"},
			{"MUH_ALACTOP_DOVIZ", "Muh_Alactop_Doviz"},
			{"MUH_ALACTOPMIK", "Muh_Alactopmik"},
			{"MUH_AYLIKALACAK", "Muh_Aylıkalacak"},
			{"MUH_AYLIKALACAKMIK", "Muh_Aylıkalacakmik"},
			{"MUH_AYLIKBAKIYE", "Muh_Aylıkbakiye"},
			{"MUH_AYLIKBAKIYEMIK", "Muh_Aylıkbakiyemik"},
			{"MUH_AYLIKBORC", "Muh_Aylıkborc"},
			{"MUH_AYLIKBORCMIK", "Muh_Aylıkborcmik"},
			{"MUH_BAKIYE", "Muh_Bakiye"},
			{"MUH_BAKIYE_DOVIZ", "Muh_Bakiye_Doviz"},
			{"MUH_BAKIYEMIK", "Muh_Bakiyemik"},
			{"MUH_BORCTOP", "Muh_Borctop"},
			{"MUH_BORCTOP_DOVIZ", "Muh_Borctop_Doviz"},
			{"MUH_BORCTOPMIK", "Muh_Borctopmik"},
			{"MUH_GRUPISIM", "Muh_Grupisim"},
			{"MUH_GRUPKODU", "Muh_Grupkodu"},
			{"MUH_KODU", "Muh_Kodu"},
			{"MUH_KUMULEALACAK", "Muh_Kumulealacak"},
			{"MUH_KUMULEALACAKMIK", "Muh_Kumulealacakmik"},
			{"MUH_KUMULEBAKIYE", "Muh_Kumulebakiye"},
			{"MUH_KUMULEBAKIYEMIK", "Muh_Kumulebakiyemik"},
			{"MUH_KUMULEBORC", "Muh_Kumuleborc"},
			{"MUH_KUMULEBORCMIK", "Muh_Kumuleborcmik"},
			{"MUH_MIZANAYLIKALACAK", "Muh_Mizanaylıkalacak"},
			{"MUH_MIZANAYLIKALACAKMIK", "Muh_Mizanaylıkalacakmik"},
			{"MUH_MIZANAYLIKBAKIYE", "Muh_Mizanaylıkbakiye"},
			{"MUH_MIZANAYLIKBAKIYEMIK", "Muh_Mizanaylıkbakiyemik"},
			{"MUH_MIZANAYLIKBORC", "Muh_Mizanaylıkborc"},
			{"MUH_MIZANAYLIKBORCMIK", "Muh_Mizanaylıkborcmik"},
			{"MUH_MIZANKUMULEALACAK", "Muh_Mizankumulealacak"},
			{"MUH_MIZANKUMULEALACAKMIK", "Muh_Mizankumulealacakmik"},
			{"MUH_MIZANKUMULEBAKIYE", "Muh_Mizankumulebakiye"},
			{"MUH_MIZANKUMULEBAKIYEMIK", "Muh_Mizankumulebakiyemik"},
			{"MUH_MIZANKUMULEBORC", "Muh_Mizankumuleborc"},
			{"MUH_MIZANKUMULEBORCMIK", "Mizankumuleborcmik"},
			{"MUH_REFISIM", "Muh_Refisim"},
			{"MUH_REFKOD", "Muh_Refkod"},
			{"MUH_SAHA", "Muh_Saha"},
			{"MUSSIP_BAKIYE_MIK", "Mussip_Bakiye_Mik"},
			{"MUSSIP_BAKIYE_TUT", "Mussip_Bakiye_Tut"},
			{"MUSSIP_SIPMIK", "Mussip_Sipmik"},
			{"MUSSIP_SIPTUT", "Mussip_Siptut"},
			{"MUSSIP_TESMIK", "Mussip_Tesmik"},
			{"MUSSIP_TESTUT", "Mussip_Testut"},
			{"DORLEVEL_DATA", "Dorlevel_data"},
			{"NETSISSQL", "Netsissql"},
			{"NETSISSQLSTR", "Netsissqlstr"},
			{"PROJE_ISIM", "Proje_Isim"},
			{"PROJE_KOD", "Proje_Kod"},
			{"RECETE_GETIR", "Recete_Getir"},
			{"SATSIP_BAKIYE_MIK", "Satsip_Bakiye_Mik"},
			{"SATSIP_BAKIYE_TUT", "Satsip_Bakiye_Tut"},
			{"SATSIP_SIPMIK", "Satsip_Sipmik"},
			{"SATSIP_SIPTUT", "Satsip_Siptut"},
			{"SATSIP_TESMIK", "Satsip_Tesmik"},
			{"SATSIP_TESTUT", "Satsip_Testut"},
			{"STOK_BAKIYE", "Stok_Bakiye"},
			{"STOK_CIKMIK", "Stok_Cıkmik"},
			{"STOK_CIKTUT", "Stok_Cıktut"},
			{"STOK_GIRMIK", "Stok_Girmik"},
			{"STOK_GIRTUT", "Stok_Girtut"},
			{"STOK_GRUPKODU", "Stok_Grupkodu"},
			{"STOK_KODU", "Stok_Kodu"},
			{"STOK_LOKALDEPOBAKIYE", "Stok_Lokaldepobakiye"},
			{"STOK_LOKALDEPOTOPCIKMIK", "Stok_Lokaldepotopcikmik"},
			{"STOK_LOKALDEPOTOPGIRMIK", "Stok_Lokaldepotopgirmik"},
			{"STOK_MALIYET", "Stok_Maliyet"},
			{"STOK_SAHA", "Stok_Saha"},
			{"STOK_TOTCIKMIK", "Stok_Totcıkmik"},
			{"STOK_TOTCIKTUT", "Stok_Totcıktut"},
			{"STOK_TOTGIRMIK", "Stok_Totgirmik"},
			{"STOK_TOTGIRTUT", "Stok_Totgirtut"},
			{"STOK_TOTMALIYET", "Stok_Totmaliyet"},
			{"STOKCARI_ALMIK", "Stokcari_Almik"},
			{"STOKCARI_ALTUT", "Stokcari_Altut"},
			{"STOKCARI_KARMIK", ""},
			{"STOKCARI_KARTUT", ""},
			{"STOKCARI_SATMIK", "Stokcari_Satmik"},
			{"STOKCARI_SATTUT", "Stokcari_Sattut"},

			{"TIPEGORE_CARI_YASLANDIR", "Tipegore_Cari_Yaslandır"},
		};
	}
}
