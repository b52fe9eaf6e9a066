namespace DALDETIA.Properties {
    /// <summary>
    ///   Класс ресурсов со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DALDETIA.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Переопределяет свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string Accalc {
            get {
                return ResourceManager.GetString("Accalc", resourceCulture);
            }
        }
        
        internal static string Accalcbl {
            get {
                return ResourceManager.GetString("Accalcbl", resourceCulture);
            }
        }
        
        internal static string Accalclist {
            get {
                return ResourceManager.GetString("Accalclist", resourceCulture);
            }
        }
        
        internal static string Accnum {
            get {
                return ResourceManager.GetString("Accnum", resourceCulture);
            }
        }
        
        internal static string Acinfo {
            get {
                return ResourceManager.GetString("Acinfo", resourceCulture);
            }
        }
        
        internal static string BDGTCALC {
            get {
                return ResourceManager.GetString("BDGTCALC", resourceCulture);
            }
        }
        
        internal static string BDGTInfo {
            get {
                return ResourceManager.GetString("BDGTInfo", resourceCulture);
            }
        }
        
        internal static string Bminfo {
            get {
                return ResourceManager.GetString("Bminfo", resourceCulture);
            }
        }

        internal static string Bnaccalc {
            get {
                return ResourceManager.GetString("Bnaccalc", resourceCulture);
            }
        }
        
        internal static string Bnaccalclist {
            get {
                return ResourceManager.GetString("Bnaccalclist", resourceCulture);
            }
        }
        
        internal static string Bnaccnum {
            get {
                return ResourceManager.GetString("Bnaccnum", resourceCulture);
            }
        }
        
        internal static string Bnacinfo {
            get {
                return ResourceManager.GetString("Bnacinfo", resourceCulture);
            }
        }
        
        internal static string Bnacnum {
            get {
                return ResourceManager.GetString("Bnacnum", resourceCulture);
            }
        }
        
        internal static string Bninfo {
            get {
                return ResourceManager.GetString("Bninfo", resourceCulture);
            }
        }
        
        internal static string Cbcalc {
            get {
                return ResourceManager.GetString("Cbcalc", resourceCulture);
            }
        }
        
        internal static string Cbcalc2 {
            get {
                return ResourceManager.GetString("Cbcalc2", resourceCulture);
            }
        }
        
        internal static string Cbcalclist {
            get {
                return ResourceManager.GetString("Cbcalclist", resourceCulture);
            }
        }
        
        internal static string Cbcnum {
            get {
                return ResourceManager.GetString("Cbcnum", resourceCulture);
            }
        }
        
        internal static string Cbcnum2 {
            get {
                return ResourceManager.GetString("Cbcnum2", resourceCulture);
            }
        }
        
        internal static string Cbinfo {
            get {
                return ResourceManager.GetString("Cbinfo", resourceCulture);
            }
        }
        
        internal static string Clcalc {
            get {
                return ResourceManager.GetString("Clcalc", resourceCulture);
            }
        }
        
        internal static string Clcalclist {
            get {
                return ResourceManager.GetString("Clcalclist", resourceCulture);
            }
        }

        internal static string Clcnum {
            get {
                return ResourceManager.GetString("Clcnum", resourceCulture);
            }
        }
        
        internal static string Cldue {
            get {
                return ResourceManager.GetString("Cldue", resourceCulture);
            }
        }
        
        internal static string Clinfo {
            get {
                return ResourceManager.GetString("Clinfo", resourceCulture);
            }
        }
        
        internal static string Clnum {
            get {
                return ResourceManager.GetString("Clnum", resourceCulture);
            }
        }
        
        internal static string Clval {
            get {
                return ResourceManager.GetString("Clval", resourceCulture);
            }
        }
        
        internal static string Clval2 {
            get {
                return ResourceManager.GetString("Clval2", resourceCulture);
            }
        }
        
        internal static string ClValList {
            get {
                return ResourceManager.GetString("ClValList", resourceCulture);
            }
        }
        
        internal static string CONSINFO {
            get {
                return ResourceManager.GetString("CONSINFO", resourceCulture);
            }
        }
        
        internal static string Cscalc {
            get {
                return ResourceManager.GetString("Cscalc", resourceCulture);
            }
        }
        
        internal static string Cscalc2 {
            get {
                return ResourceManager.GetString("Cscalc2", resourceCulture);
            }
        }
        
        internal static string Cscalclist {
            get {
                return ResourceManager.GetString("Cscalclist", resourceCulture);
            }
        }

        internal static string Cscalclist2 {
            get {
                return ResourceManager.GetString("Cscalclist2", resourceCulture);
            }
        }
        
        internal static string Currinfo {
            get {
                return ResourceManager.GetString("Currinfo", resourceCulture);
            }
        }
        
        internal static string Currnum {
            get {
                return ResourceManager.GetString("Currnum", resourceCulture);
            }
        }
        
        internal static string Currnum2 {
            get {
                return ResourceManager.GetString("Currnum2", resourceCulture);
            }
        }
        
        internal static string Dbcount {
            get {
                return ResourceManager.GetString("Dbcount", resourceCulture);
            }
        }
        
        internal static string Dbinfo {
            get {
                return ResourceManager.GetString("Dbinfo", resourceCulture);
            }
        }
        
        internal static string Deptinfo {
            get {
                return ResourceManager.GetString("Deptinfo", resourceCulture);
            }
        }
        
        internal static string Discalc {
            get {
                return ResourceManager.GetString("Discalc", resourceCulture);
            }
        }
        
        internal static string Discalclist {
            get {
                return ResourceManager.GetString("Discalclist", resourceCulture);
            }
        }
        
        internal static string Disinfo {
            get {
                return ResourceManager.GetString("Disinfo", resourceCulture);
            }
        }
        
        internal static string Disnum {
            get {
                return ResourceManager.GetString("Disnum", resourceCulture);
            }
        }
        
        internal static string Dispcalc {
            get {
                return ResourceManager.GetString("Dispcalc", resourceCulture);
            }
        }
        
        internal static string Divisinfo {
            get {
                return ResourceManager.GetString("Divisinfo", resourceCulture);
            }
        }
        
        internal static string Empinfo {
            get {
                return ResourceManager.GetString("Empinfo", resourceCulture);
            }
        }
        
        internal static string Empnum {
            get {
                return ResourceManager.GetString("Empnum", resourceCulture);
            }
        }
        
        internal static string EximInfo {
            get {
                return ResourceManager.GetString("EximInfo", resourceCulture);
            }
        }
        
        internal static string Expcalc {
            get {
                return ResourceManager.GetString("Expcalc", resourceCulture);
            }
        }
        
        internal static string Expcalclist {
            get {
                return ResourceManager.GetString("Expcalclist", resourceCulture);
            }
        }
        
        internal static string Expinfo {
            get {
                return ResourceManager.GetString("Expinfo", resourceCulture);
            }
        }
        
        internal static string Expnum {
            get {
                return ResourceManager.GetString("Expnum", resourceCulture);
            }
        }
        
        internal static string Extinfo {
            get {
                return ResourceManager.GetString("Extinfo", resourceCulture);
            }
        }
        
        internal static string Extnum {
            get {
                return ResourceManager.GetString("Extnum", resourceCulture);
            }
        }
        
        internal static string Extstr {
            get {
                return ResourceManager.GetString("Extstr", resourceCulture);
            }
        }
        
        internal static string Fayrnum {
            get {
                return ResourceManager.GetString("Fayrnum", resourceCulture);
            }
        }
        
        internal static string FirmInfo {
            get {
                return ResourceManager.GetString("FirmInfo", resourceCulture);
            }
        }

        internal static string Invcalc {
            get {
                return ResourceManager.GetString("Invcalc", resourceCulture);
            }
        }
        
        internal static string Invcalc1 {
            get {
                return ResourceManager.GetString("Invcalc1", resourceCulture);
            }
        }
        
        internal static string Invcalclist {
            get {
                return ResourceManager.GetString("Invcalclist", resourceCulture);
            }
        }
        
        internal static string Invcalclist1 {
            get {
                return ResourceManager.GetString("Invcalclist1", resourceCulture);
            }
        }
        
        internal static string Ohpcalc {
            get {
                return ResourceManager.GetString("Ohpcalc", resourceCulture);
            }
        }
        
        internal static string Ohpcalclist {
            get {
                return ResourceManager.GetString("Ohpcalclist", resourceCulture);
            }
        }
        
        internal static string Ohpcnum {
            get {
                return ResourceManager.GetString("Ohpcnum", resourceCulture);
            }
        }
        
        internal static string OHPInfo {
            get {
                return ResourceManager.GetString("OHPInfo", resourceCulture);
            }
        }
        
        internal static string Oprinfo {
            get {
                return ResourceManager.GetString("Oprinfo", resourceCulture);
            }
        }
        
        internal static string Ordcalc {
            get {
                return ResourceManager.GetString("Ordcalc", resourceCulture);
            }
        }
        
        internal static string Ordcalc2 {
            get {
                return ResourceManager.GetString("Ordcalc2", resourceCulture);
            }
        }
        
        internal static string Ordcalclist {
            get {
                return ResourceManager.GetString("Ordcalclist", resourceCulture);
            }
        }
        
        internal static string Prdcalc {
            get {
                return ResourceManager.GetString("Prdcalc", resourceCulture);
            }
        }

        internal static string Prominfo {
            get {
                return ResourceManager.GetString("Prominfo", resourceCulture);
            }
        }
        
        internal static string Promnum {
            get {
                return ResourceManager.GetString("Promnum", resourceCulture);
            }
        }
        
        internal static string Qcinfo {
            get {
                return ResourceManager.GetString("Qcinfo", resourceCulture);
            }
        }
        
        internal static string Rtginfo {
            get {
                return ResourceManager.GetString("Rtginfo", resourceCulture);
            }
        }
        
        internal static string Slcalc {
            get {
                return ResourceManager.GetString("Slcalc", resourceCulture);
            }
        }
        
        internal static string Slcinfo {
            get {
                return ResourceManager.GetString("Slcinfo", resourceCulture);
            }
        }
        
        internal static string SlClInfo {
            get {
                return ResourceManager.GetString("SlClInfo", resourceCulture);
            }
        }
        
        internal static string Slinfo {
            get {
                return ResourceManager.GetString("Slinfo", resourceCulture);
            }
        }
        
        internal static string Spcinfo {
            get {
                return ResourceManager.GetString("Spcinfo", resourceCulture);
            }
        }

        internal static string Sqlinfo {
            get {
                return ResourceManager.GetString("Sqlinfo", resourceCulture);
            }
        }
        
        internal static string Srvcalc {
            get {
                return ResourceManager.GetString("Srvcalc", resourceCulture);
            }
        }
        
        internal static string Srvcalc2 {
            get {
                return ResourceManager.GetString("Srvcalc2", resourceCulture);
            }
        }
        
        internal static string Srvcalclist {
            get {
                return ResourceManager.GetString("Srvcalclist", resourceCulture);
            }
        }
        
        internal static string Srvcalclist2 {
            get {
                return ResourceManager.GetString("Srvcalclist2", resourceCulture);
            }
        }
        
        internal static string Srvcnum {
            get {
                return ResourceManager.GetString("Srvcnum", resourceCulture);
            }
        }
        
        internal static string Srvinfo {
            get {
                return ResourceManager.GetString("Srvinfo", resourceCulture);
            }
        }

        internal static string Srvnum {
            get {
                return ResourceManager.GetString("Srvnum", resourceCulture);
            }
        }
        
        internal static string Srvprice {
            get {
                return ResourceManager.GetString("Srvprice", resourceCulture);
            }
        }
        
        internal static string Stcalc {
            get {
                return ResourceManager.GetString("Stcalc", resourceCulture);
            }
        }

        internal static string Stcalc2 {
            get {
                return ResourceManager.GetString("Stcalc2", resourceCulture);
            }
        }
        
        internal static string Stcalclist {
            get {
                return ResourceManager.GetString("Stcalclist", resourceCulture);
            }
        }
        
        internal static string Stcnum {
            get {
                return ResourceManager.GetString("Stcnum", resourceCulture);
            }
        }

        internal static string Stcnum2 {
            get {
                return ResourceManager.GetString("Stcnum2", resourceCulture);
            }
        }
        
        internal static string Stdavgcurr {
            get {
                return ResourceManager.GetString("Stdavgcurr", resourceCulture);
            }
        }
        
        internal static string Stdcost {
            get {
                return ResourceManager.GetString("Stdcost", resourceCulture);
            }
        }
        
        internal static string Stdperinfo {
            get {
                return ResourceManager.GetString("Stdperinfo", resourceCulture);
            }
        }
        
        internal static string Stdperval {
            get {
                return ResourceManager.GetString("Stdperval", resourceCulture);
            }
        }
        
        internal static string Stinfo {
            get {
                return ResourceManager.GetString("Stinfo", resourceCulture);
            }
        }

        internal static string Stinfo2 {
            get {
                return ResourceManager.GetString("Stinfo2", resourceCulture);
            }
        }
        
        internal static string Stnum {
            get {
                return ResourceManager.GetString("Stnum", resourceCulture);
            }
        }
        
        internal static string Stnum2 {
            get {
                return ResourceManager.GetString("Stnum2", resourceCulture);
            }
        }

        internal static string Stprice {
            get {
                return ResourceManager.GetString("Stprice", resourceCulture);
            }
        }
        
        internal static string Suppinfo {
            get {
                return ResourceManager.GetString("Suppinfo", resourceCulture);
            }
        }
        
        internal static string SuppInfoVrnt {
            get {
                return ResourceManager.GetString("SuppInfoVrnt", resourceCulture);
            }
        }
        
        internal static string Sysinfo {
            get {
                return ResourceManager.GetString("Sysinfo", resourceCulture);
            }
        }
        
        internal static string Whinfo {
            get {
                return ResourceManager.GetString("Whinfo", resourceCulture);
            }
        }

        internal static string Wsinfo {
            get {
                return ResourceManager.GetString("Wsinfo", resourceCulture);
            }
        }
        
        internal static string Wsnum {
            get {
                return ResourceManager.GetString("Wsnum", resourceCulture);
            }
        }
    }
}
