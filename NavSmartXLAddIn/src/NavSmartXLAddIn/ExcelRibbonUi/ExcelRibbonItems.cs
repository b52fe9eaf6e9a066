/*
 * Builds the custom ribbon XML that Excel loads for the add-in. A set of XmlSerializer-mapped
 * classes mirrors the customUI schema from the root down to menus. ExcelRibbonItems fills one tab
 * with groups in a fixed order and serializes the tree to a string, choosing the schema namespace
 * from the Excel version given to its constructor. Labels and supertips are looked up through
 * LocalizationHelper each time the tree is built. Callback attributes such as onAction, getVisible
 * and loadImage hold method names that the ribbon host calls on the add-in's ribbon object, and
 * every group uses the same isButtonVisible callback.
 */
using NavSmartLib.Helper;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace NavSmartXLAddIn.ExcelRibbonUi
{
    /// <summary>
    /// A ribbon group. Button writes one button element per list entry, and SplitButton writes one
    /// splitButton element. Null properties are left out of the XML; for example, a group whose
    /// Image is unset gets no image attribute, and a null Button list writes no button elements.
    /// </summary>
    [XmlRoot(ElementName = "group")]
    public class Group
    {
        [XmlElement(ElementName = "button")]
        public List<Button> Button { get; set; }
        [XmlAttribute(AttributeName = "id")]
        public string Id { get; set; }
        [XmlAttribute(AttributeName = "label")]
        public string Label { get; set; }
        [XmlAttribute(AttributeName = "getVisible")]
        public string GetVisible { get; set; }
        [XmlElement(ElementName = "splitButton")]
        public SplitButton SplitButton { get; set; }
        [XmlAttribute(AttributeName = "image")]
        public string Image { get; set; }
    }

    /// <summary>
    /// The drop-down part of a split button; each entry in Button becomes a button child.
    /// </summary>
    [XmlRoot(ElementName = "menu")]
    public class Menu
    {
        [XmlElement(ElementName = "button")]
        public List<Button> Button { get; set; }
        [XmlAttribute(AttributeName = "id")]
        public string Id { get; set; }
    }

    /// <summary>
    /// Holds exactly one face button and one menu, because both properties are single objects, not
    /// lists.
    /// </summary>
    [XmlRoot(ElementName = "splitButton")]
    public class SplitButton
    {
        [XmlElement(ElementName = "button")]
        public Button Button { get; set; }
        [XmlElement(ElementName = "menu")]
        public Menu Menu { get; set; }
        [XmlAttribute(AttributeName = "id")]
        public string Id { get; set; }
        [XmlAttribute(AttributeName = "size")]
        public string Size { get; set; }
        [XmlAttribute(AttributeName = "getVisible")]
        public string GetVisible { get; set; }
    }

    /// <summary>
    /// Groups are written in list order, and the ribbon shows them on the tab in that order.
    /// </summary>
    [XmlRoot(ElementName = "tab")]
    public class Tab
    {
        [XmlElement(ElementName = "group")]
        public List<Group> Group { get; set; }
        [XmlAttribute(AttributeName = "id")]
        public string Id { get; set; }
        [XmlAttribute(AttributeName = "label")]
        public string Label { get; set; }
    }

    /// <summary>
    /// Holds a single tab, so the ribbon built here has exactly one custom tab.
    /// </summary>
    [XmlRoot(ElementName = "tabs")]
    public class Tabs
    {
        [XmlElement(ElementName = "tab")]
        public Tab Tab { get; set; }
    }

    [XmlRoot(ElementName = "ribbon")]
    public class Ribbon
    {
        [XmlElement(ElementName = "tabs")]
        public Tabs Tabs { get; set; }
    }

    /// <summary>
    /// Root element. LoadImage and OnLoad hold callback names, not values, and are written as the
    /// loadImage and onLoad attributes.
    /// </summary>
    [XmlRoot(ElementName = "customUI")]
    public class CustomUi
    {
        [XmlElement(ElementName = "ribbon")]
        public Ribbon Ribbon { get; set; }
        [XmlAttribute(AttributeName = "loadImage")]
        public string LoadImage { get; set; }
        [XmlAttribute(AttributeName = "onLoad")]
        public string OnLoad { get; set; }
    }

    /// <summary>
    /// Apart from the namespace chosen at construction, the class holds no state. Each
    /// GetRibbonItem call rebuilds the whole tree and runs every localize lookup again.
    /// </summary>
    public class ExcelRibbonItems
    {
        /// <summary>
        /// Set once by the constructor. It serves as the serializer's default namespace and as the
        /// unprefixed xmlns of the output.
        /// </summary>
        private string xmlNamespace;

        /// <summary>
        /// Versions above 12 get the 2009/07 schema and all others get the 2006/01 one; for
        /// example, 14 gives 2009/07, while 12 gives 2006/01.
        /// </summary>
        public ExcelRibbonItems(int xlVersion)
        {
            xmlNamespace = xlVersion > 12
                ? "http://schemas.microsoft.com/office/2009/07/customui"
                : "http://schemas.microsoft.com/office/2006/01/customui";
        }

        public string GetRibbonItem()
        {
            // Passing the namespace here puts every element into it. Together with the
            // empty-prefix mapping below, the root and all children are written without a prefix.
            var ser = new XmlSerializer(typeof(CustomUi), xmlNamespace);
            // Supplying this namespace set, with only the empty prefix mapped, keeps the
            // serializer from adding its default xsi and xsd declarations to the root.
            var ns = new XmlSerializerNamespaces();
            ns.Add("", xmlNamespace);
            // No XML declaration is written, so the returned string starts directly with the
            // customUI element.
            var settings = new XmlWriterSettings()
            {
                OmitXmlDeclaration = true
            };
            var stringBuilder = new StringBuilder();
            // Disposing the writer at the end of the using block flushes it into the
            // StringBuilder. It must happen before ToString is read, or the output could be
            // incomplete.
            using (var xw = XmlWriter.Create(stringBuilder, settings))
            {
                ser.Serialize(xw, CreateRibbonElements(), ns);
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Builds the full tree: a root with the image and load callbacks, one tab, and the groups
        /// added in display order.
        /// </summary>
        private CustomUi CreateRibbonElements()
        {
            var customUI = new CustomUi();
            // The host calls ribbon_Load once when the ribbon loads. It calls LoadImage with each
            // image attribute value, such as imgLogin, to get the picture.
            customUI.LoadImage = "LoadImage";
            customUI.OnLoad = "ribbon_Load";
            customUI.Ribbon = new Ribbon()
            {
                Tabs = new Tabs()
                {
                    Tab = new Tab()
                    {
                        Id = "TaltarexTab",
                        Label = "Mind Navigator for Dorlevel",
                        Group = new List<Group>()
                    }
                }
            };

            // The order of these Add calls is the left-to-right order on the tab: login, report,
            // formula, management, web reports, help, then logout.
            customUI.Ribbon.Tabs.Tab.Group.Add(GetLoginGroup());
            customUI.Ribbon.Tabs.Tab.Group.Add(GetMainGroup());
            customUI.Ribbon.Tabs.Tab.Group.Add(GetNavGroup());
            customUI.Ribbon.Tabs.Tab.Group.Add(GetManagementGroup());
            customUI.Ribbon.Tabs.Tab.Group.Add(WebReportsManagementGroup());
            customUI.Ribbon.Tabs.Tab.Group.Add(GetHelpGroup());
            customUI.Ribbon.Tabs.Tab.Group.Add(GetLogoutGroup());
            return customUI;
        }

        /// <summary>
        /// The group and its button both name isButtonVisible. The host calls it for each control
        /// that declares it and passes that control, so one callback decides visibility for the
        /// whole tab.
        /// </summary>
        private Group GetLoginGroup()
        {
            return new Group
            {
                Id = "LoginGroup",
                Label = LocalizationHelper.localize("ExcelRibbonHelper_Enter"),
                GetVisible = "isButtonVisible",
                Button = new List<Button>
                {
                    new Button()
                    {
                        Id = "btnLogin",
                        Label = LocalizationHelper.localize("ExcelRibbonHelper_DoEnter"),
                        Image = "imgLogin",
                        Size = "large",
                        OnAction = "showLogin",
                        GetVisible = "isButtonVisible",
                        Supertip= LocalizationHelper.localize("ExcelRibbonHelper_EnterDescDorlevel")
                    }
                }
            };
        }

        /// <summary>
        /// Two large buttons plus a refresh split button. The split button's face button sets no
        /// getVisible, so it shows or hides with the split button, while each menu entry names the
        /// callback itself.
        /// </summary>
        private Group GetMainGroup()
        {
            return new Group
            {
                Id = "MainGroup",
                Label = LocalizationHelper.localize("ExcelRibbonHelper_ReportTask"),
                Image = "imgReportGrp",
                GetVisible = "isButtonVisible",
                Button = new List<Button>
                {
                    new Button()
                    {
                        Id = "btnNewReport",
                        Label = LocalizationHelper.localize("ExcelRibbonHelper_NewReport"),
                        Image = "imgNewReport",
                        Size = "large",
                        OnAction = "newTable",
                        GetVisible = "isButtonVisible",
                        Supertip= LocalizationHelper.localize("ExcelRibbonHelper_NewReportDesc")
                    },
                    new Button()
                    {
                        Id = "btnModifyReport",
                        Label = LocalizationHelper.localize("ExcelRibbonHelper_Update"),
                        Image = "imgModifyReport",
                        Size = "large",
                        OnAction = "modifyTables",
                        GetVisible = "isButtonVisible",
                        Supertip= LocalizationHelper.localize("ExcelRibbonHelper_UpdateDesc")
                    }
                },
                SplitButton = new SplitButton
                {
                    Id = "btnRefreshReport",
                    Size = "large",
                    GetVisible = "isButtonVisible",
                    Button = new Button
                    {
                        Id = "btnRefresh",
                        Label = LocalizationHelper.localize("ExcelRibbonHelper_Refresh"),
                        Image = "imgRefreshReport",
                        OnAction = "refreshTables",
                        Supertip= LocalizationHelper.localize("ExcelRibbonHelper_RefreshDesc")
                    },
                    Menu = new Menu
                    {
                        Id = "menuRefresh",
                        Button = new List<Button>()
                        {
                            new Button
                            {
                                // Every id in the document has to be unique, so this menu entry
                                // uses its own id even though it has the same label, supertip and
                                // refreshTables action as the face button btnRefresh.
                                Id = "menuBtnRefresh",
                                Label = LocalizationHelper.localize("ExcelRibbonHelper_Refresh"),
                                OnAction = "refreshTables",
                                GetVisible = "isButtonVisible",
                                Supertip= LocalizationHelper.localize("ExcelRibbonHelper_RefreshDesc")
                            },
                            new Button
                            {
                                Id = "mnuBtnAutoRefresh",
                                Label = LocalizationHelper.localize("ExcelRibbonHelper_AutoRefresh"),
                                OnAction = "showAutoRefreshSettings",
                                GetVisible = "isButtonVisible"
                            }
                        }
                    }
                }
            };
        }

        /// <summary>
        /// A single large button whose click calls showFormula.
        /// </summary>
        private Group GetNavGroup()
        {
            return new Group
            {
                Id = "NavGroup",
                Label = LocalizationHelper.localize("ExcelRibbonHelper_FormulaTask"),
                GetVisible = "isButtonVisible",
                Button = new List<Button>() {
                    new Button()
                    {
                        // The supertip key differs from the label key, and the "Dorlevel" variant is
                        // chosen here for the description text.
                        Id = "btnInsertFunction",
                        Label = LocalizationHelper.localize("ExcelRibbonHelper_AddFormula"),
                        Image = "imgInsertFunction",
                        Size = "large",
                        OnAction = "showFormula",
                        GetVisible = "isButtonVisible",
                        Supertip= LocalizationHelper.localize("ExcelRibbonHelper_AddFormulaDescDorlevel")
                    }
                }
            };
        }

        /// <summary>
        /// Five large buttons, each with its own image, onAction and supertip, all in a group with
        /// its own image.
        /// </summary>
        private Group GetManagementGroup()
        {
            return new Group
            {
                Id = "ManagementGroup",
                Label = LocalizationHelper.localize("ExcelRibbonHelper_ManagementTask"),
                Image = "imgReportManagement",
                GetVisible = "isButtonVisible",
                Button = new List<Button>
                {
                    new Button
                    {
                        Id = "btnLinkedDB",
                        Label = LocalizationHelper.localize("ExcelRibbonHelper_LinkedDBs"),
                        Image = "imgLinkedDB",
                        Size = "large",
                        OnAction = "showLinkedDB",
                        GetVisible = "isButtonVisible",
                        Supertip= LocalizationHelper.localize("ExcelRibbonHelper_LinkedDBsDesc")
                    },
                    new Button
                    {
                        Id = "btnLinkedTables",
                        Label = LocalizationHelper.localize("ExcelRibbonHelper_UDTables"),
                        Image = "imgLinkedTables",
                        Size = "large",
                        OnAction = "linkedTables",
                        GetVisible = "isButtonVisible",
                        Supertip= LocalizationHelper.localize("ExcelRibbonHelper_UDTablesDesc")
                    },
                    new Button
                    {
                        Id = "btnDBModels",
                        Label = LocalizationHelper.localize("ExcelRibbonHelper_DorlevelModels"),
                        Image = "imgDBModels",
                        Size = "large",
                        OnAction = "showDBModels",
                        GetVisible = "isButtonVisible",
                        Supertip= LocalizationHelper.localize("ExcelRibbonHelper_LogoModelsDesc")
                    },
                    new Button
                    {
                        Id = "btnUserModels",
                        Label = LocalizationHelper.localize("ExcelRibbonHelper_UDModels"),
                        Image = "imgUserModels",
                        Size = "large",
                        OnAction = "showUserModels",
                        GetVisible = "isButtonVisible",
                        Supertip= LocalizationHelper.localize("ExcelRibbonHelper_UDModelsDesc")
                    },
                    new Button
                    {
                        Id = "btnTasks",
                        Label = LocalizationHelper.localize("ExcelRibbonHelper_TaskManagement"),
                        Image = "imgTasks",
                        Size = "large",
                        OnAction = "showTasks",
                        GetVisible = "isButtonVisible",
                        Supertip= LocalizationHelper.localize("ExcelRibbonHelper_TaskManagementDesc")
                    }
                }
            };
        }

        /// <summary>
        /// A single large button whose click calls firmTransition; its visibility goes through
        /// isButtonVisible like the other controls.
        /// </summary>
        private Group GetFirmTransitionGroup()
        {
            return new Group
            {
                Id = "FirmTransitionGroup",
                Label = LocalizationHelper.localize("ExcelRibbonHelper_FirmTask"),
                GetVisible = "isButtonVisible",
                Button = new List<Button> {
                    new Button()
                    {
                        Id = "btnFirmTransition",
                        Label = LocalizationHelper.localize("ExcelRibbonHelper_FirmTransition"),
                        Image = "imgDonemGecisi",
                        Size = "large",
                        OnAction = "firmTransition",
                        GetVisible = "isButtonVisible",
                        Supertip= LocalizationHelper.localize("ExcelRibbonHelper_FirmTransitionDesc")
                    }
                }
            };
        }

        /// <summary>
        /// Its group label and menu labels are literal strings, not localization keys, so they read
        /// the same in every language. The face button has no label and calls refreshTables, and
        /// only the two menu entries call the form-specific callbacks.
        /// </summary>
        private Group GetTuikGroup()
        {
            return new Group
            {
                Id = "TuikGroup",
                Label = "Tuik",
                Image = "imgTuikGrp",
                GetVisible = "isButtonVisible",
                SplitButton = new SplitButton()
                {
                    Id = "spltBtnTuikReport",
                    Size = "large",
                    GetVisible = "isButtonVisible",
                    Button = new Button()
                    {
                        Id = "btnTuik",
                        Image = "imgTuikGrp",
                        OnAction = "refreshTables"
                    },
                    Menu = new Menu()
                    {
                        Id = "menuTuik",
                        Button = new List<Button>
                        {
                            new Button()
                            {
                                Id = "menuBtnTuikNewForm",
                                Label = "Yeni TÜİK Yıllık İş İstatistikleri Sanayi ve Hizmet Araştırması Formu",
                                OnAction = "tuikNewForm",
                                GetVisible = "isButtonVisible"
                            },
                            new Button()
                            {
                                Id = "menuBtnTuikSendData",
                                Label = "Form verilerini gönder",
                                OnAction = "tuikSendData",
                                GetVisible = "isButtonVisible"
                            }
                        }
                    }
                }
            };
        }

        /// <summary>
        /// The split button's face shows imgYardim with no label and calls showAboutForm. The menu
        /// adds an admin guide entry and an about entry, each with its own callback.
        /// </summary>
        private Group GetHelpGroup()
        {
            return new Group
            {
                Id = "HelpGroup",
                Label = LocalizationHelper.localize("ExcelRibbonHelper_Help"),
                Image = "imgYardim",
                GetVisible = "isButtonVisible",
                SplitButton = new SplitButton()
                {
                    Id = "spltBtnHelp",
                    Size = "large",
                    GetVisible = "isButtonVisible",
                    Button = new Button()
                    {
                        Id = "btnHelp",
                        Image = "imgYardim",
                        OnAction = "showAboutForm"
                    },
                    Menu = new Menu()
                    {
                        Id = "menuHelp",
                        Button = new List<Button>
                        {
                            new Button()
                            {
                                Id = "menuBtnAdminGuide",
                                Label = LocalizationHelper.localize("ExcelRibbonHelper_AdminGuide"),
                                OnAction = "showAdminGuide",
                                GetVisible = "isButtonVisible"
                            },
                            new Button()
                            {
                                Id = "menuBtnAbout",
                                Label = LocalizationHelper.localize("ExcelRibbonHelper_About"),
                                OnAction = "aboutBrivaNia",
                                GetVisible = "isButtonVisible"
                            }

                        }
                    }
                }
            };
        }

        /// <summary>
        /// The only group here with no Label, so the host shows the logout button in a group with
        /// no caption.
        /// </summary>
        private Group GetLogoutGroup()
        {
            return new Group
            {
                Id = "LogoutGroup",
                GetVisible = "isButtonVisible",
                Button = new List<Button>
                {
                    new Button()
                    {
                        Id = "btnLogout",
                        Label = LocalizationHelper.localize("ExcelRibbonHelper_Logout"),
                        Image = "imgLogout",
                        Size = "large",
                        OnAction = "showLogout",
                        GetVisible = "isButtonVisible",
                        Supertip= LocalizationHelper.localize("ExcelRibbonHelper_LogoutDesc")
                    }
                }
            };
        }

        /// <summary>
        /// Three large buttons with no supertip, unlike the large buttons in the other groups; each
        /// click calls the callback named in its OnAction.
        /// </summary>
        private Group WebReportsManagementGroup()
        {
            return new Group
            {
                Id = "WebReportManagementGroup",
                GetVisible = "isButtonVisible",
                Label = LocalizationHelper.localize("ExcelRibbonHelper_WebReportManagementTask"),
                Image = "imgWebReportManagement",
                Button = new List<Button>
                {
                    new Button()
                    {
                        Id = "btnDatabaseBackup",
                        Label = LocalizationHelper.localize("ExcelRibbonHelper_DatabaseBackup"),
                        Image = "imgDatabaseBackup",
                        Size = "large",
                        OnAction = "ShowDatabaseBackupList",
                        GetVisible = "isButtonVisible"
                    },
                    new Button()
                    {
                        Id = "btnWebPublish",
                        Label = LocalizationHelper.localize("ExcelRibbonHelper_WebPublish"),
                        Image = "imgWebPublish",
                        Size = "large",
                        OnAction = "ShowWebPublish",
                        GetVisible = "isButtonVisible"
                    },
                    new Button()
                    {
                        Id = "btnWebReportManagement",
                        Label = LocalizationHelper.localize("ExcelRibbonHelper_WebReportManagement"),
                        Image = "imgWebManagement",
                        Size = "large",
                        OnAction = "ShowWebReportManagement",
                        GetVisible = "isButtonVisible"
                    }
                }
            };
        }
    }
}
