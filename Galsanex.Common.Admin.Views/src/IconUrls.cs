/*
 * Holds fixed HTTPS addresses of image files in one Amazon S3 bucket, most of them PNG icons
 * stored as compile-time string constants. A smaller set of large file-type images backs the only
 * logic here, a lookup from a file extension to a thumbnail address. GetLargeThumb checks the
 * THUMB_REFERENCE dictionary and falls back to UnknownFileTypeLarge when the extension is not a
 * key. The dictionary and the two plain static strings at the end are filled once, when the type
 * is initialized, and nothing in this file writes to them afterwards. Callers only read members,
 * so no call order is needed.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace Galsanex.Common.Admin.Views
{
    /// <summary>
    /// Only holds static members: it declares no instance fields or instance methods, so creating
    /// an instance serves no purpose. Every member is reached through the type name, for example
    /// IconUrls.Gear or IconUrls.GetLargeThumb(ext). The members form three groups: small icons in
    /// one folder, large file-type images in another folder with an extension lookup, and two
    /// ordinary static string fields at the end.
    /// </summary>
    public class IconUrls
    {
        /// <summary>
        /// Each const in this first block follows one pattern: the same bucket and icon folder,
        /// then a lower-case file name whose underscores mark the word breaks of the PascalCase
        /// member name. For example, calendar_day_green.png becomes CalendarDayGreen. Only the
        /// string reaches the server, so renaming a member leaves the requested file unchanged,
        /// while editing the string changes which image every caller shows. Because these are
        /// const, the compiler copies the literal into each caller. An assembly built against an
        /// older value keeps the old address until it is rebuilt, and reading a const never runs
        /// this type's static initializer.
        /// </summary>
        public const string Access = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/access.png";
        /// <summary>
        /// Acrobat, AcrobatPdf and AcrobatPdfZoom point to three separate files. No member is built
        /// from another; each holds its full literal, so adding a variant means adding a new line
        /// with the complete address.
        /// </summary>
        public const string Acrobat = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/acrobat.png";
        public const string AcrobatPdf = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/acrobat_pdf.png";
        public const string AcrobatPdfZoom = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/acrobat_pdf_zoom.png";
        public const string Antenna = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/antenna.png";
        public const string Attach = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/attach.png";
        public const string AudioHeadset = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/audio_headset.png";
        public const string Avatar = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/avatar.png";
        public const string AwardThumbsUp = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/award_thumbs_up.png";
        public const string Bomb = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/bomb.png";
        public const string BookBlue = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/book_blue.png";
        /// <summary>
        /// A suffix such as Sideways, Simple, Outline or a trailing digit names a separate stored
        /// image, not a change made in code. BookBlue and BookBlueSideways are two files, and
        /// nothing in this type rotates, recolours or resizes anything.
        /// </summary>
        public const string BookBlueSideways = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/book_blue_sideways.png";
        public const string Box = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/box.png";
        public const string Briefcase = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/briefcase.png";
        public const string Broadcast = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/broadcast.png";
        public const string Calculator = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/calculator.png";
        /// <summary>
        /// The Calendar members from here to CalendarOccurances share a prefix only by naming.
        /// IconCalendarBlue, further down, is another calendar image under the Icon prefix, so a
        /// search by the Calendar prefix alone misses it.
        /// </summary>
        public const string Calendar = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/calendar.png";
        public const string CalendarDayGreen = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/calendar_day_green.png";
        public const string CalendarDesktop = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/calendar_desktop.png";
        public const string CalendarListView = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/calendar_list_view.png";
        public const string CalendarMonthGreen = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/calendar_month_green.png";
        public const string CalendarMonthSelectedDayGreen = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/calendar_month_selected_day_green.png";
        public const string CalendarOccurances = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/calendar_occurances.png";
        public const string Camera = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/camera.png";
        public const string CardContacts = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/card_contacts.png";
        /// <summary>
        /// CD shows that member spelling does not always follow mechanically from the file name:
        /// cd.png becomes an all-capitals name rather than Cd. When searching for an image, check
        /// the literal rather than guessing the member name.
        /// </summary>
        public const string CD = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/cd.png";
        public const string ChartBar = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/chart_bar.png";
        public const string ChartPie = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/chart_pie.png";
        public const string ChartPie3d = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/chart_pie_3d.png";
        public const string Chat = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/chat.png";
        public const string Clipboard = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/clipboard.png";
        /// <summary>
        /// ClockBlue, EventClock and TimeHistory are separate files. Choosing among them only
        /// changes which picture the browser requests; no behaviour in this type depends on which
        /// one a caller uses.
        /// </summary>
        public const string ClockBlue = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/clock_blue.png";
        public const string ColorWheel = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/color_wheel.png";
        public const string ColorWheelBlackWhite = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/color_wheel_black_white.png";
        public const string Comment = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/comment.png";
        public const string Communicating = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/communicating.png";
        public const string Communication = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/communication.png";
        public const string Compass = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/compass.png";
        public const string ComputerLaptop = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/computer_laptop.png";
        public const string ComputerScreenBlack = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/computer_screen_black.png";
        public const string ComputerScreenBlue = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/computer_screen_blue.png";
        /// <summary>
        /// Console here, and ProgramConsole and GearsConsole further down, are three distinct
        /// files. Picking by the nearest-sounding name can show a different image than expected, so
        /// the literal is the only reliable guide.
        /// </summary>
        public const string Console = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/console.png";
        public const string Contact = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/contact.png";
        public const string ContactInfo = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/contact_info.png";
        public const string CreditCards = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/credit_cards.png";
        public const string CustomerService = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/customer_service.png";
        public const string DataChart = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/data_chart.png";
        public const string Database = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/database.png";
        public const string DatabaseSimple = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/database_simple.png";
        /// <summary>
        /// Colour variants such as DiskBlack and DiskYellow are separate images. The colour is part
        /// of the file name, and no member here takes a colour argument.
        /// </summary>
        public const string DiskBlack = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/disk_black.png";
        public const string DiskYellow = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/disk_yellow.png";
        /// <summary>
        /// The Document members are independent constants. C# rejects two members with the same
        /// name but accepts two members whose strings are equal, so a repeated address would
        /// compile without warning.
        /// </summary>
        public const string DocumentAssessmentReview = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/document_assessment_review.png";
        public const string DocumentAssessments = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/document_assessments.png";
        public const string DocumentAtSymbol = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/document_at_symbol.png";
        public const string DocumentBlue = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/document_blue.png";
        public const string DocumentChart = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/document_chart.png";
        public const string DocumentDatabase = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/document_database.png";
        public const string DocumentExcel = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/document_excel.png";
        public const string DocumentMultipleColorful = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/document_multiple_colorful.png";
        public const string DocumentMultiplePlain = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/document_multiple_plain.png";
        public const string DocumentOpenRecent = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/document_open_recent.png";
        public const string DocumentOpenRemote = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/document_open_remote.png";
        public const string DocumentPaintBrush = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/document_paint_brush.png";
        public const string DocumentPowerpoint = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/document_powerpoint.png";
        public const string DocumentPrint = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/document_print.png";
        /// <summary>
        /// DocumentQuestion and DocumentQuestionmark differ only in the tail of the name and point
        /// to different files. Treat near-identical names as unrelated images.
        /// </summary>
        public const string DocumentQuestion = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/document_question.png";
        public const string DocumentQuestionmark = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/document_questionmark.png";
        public const string DocumentRefresh = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/document_refresh.png";
        public const string DocumentReport = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/document_report.png";
        public const string DocumentSpreadsheet = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/document_spreadsheet.png";
        public const string DocumentWord = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/document_word.png";
        public const string Dos = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/dos.png";
        public const string EditAdd = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/edit_add.png";
        public const string EducationMathematics = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/education_mathematics.png";
        public const string EvalutaionWrite = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/evalutaion_write.png";
        public const string EventBreak = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/event_break.png";
        public const string EventClock = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/event_clock.png";
        public const string EventsSpecail = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/events_specail.png";
        /// <summary>
        /// Favorites and PreferencesFavorites are two different files. A view that switches from
        /// one to the other changes its picture even though the names suggest the same subject.
        /// </summary>
        public const string Favorites = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/favorites.png";
        public const string FileCabinetBlue = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/file_cabinet_blue.png";
        public const string Filter = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/filter.png";
        public const string FinancialBanking = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/financial_banking.png";
        public const string Find = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/find.png";
        public const string FingerUp = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/finger_up.png";
        /// <summary>
        /// The Flag members are separate files for colours and named variants. FlagInternational
        /// and FlagInternationalDevelopment are two stored images, not one image with something
        /// added by code.
        /// </summary>
        public const string FlagBlue = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/flag_blue.png";
        public const string FlagBrown = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/flag_brown.png";
        public const string FlagInternational = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/flag_international.png";
        public const string FlagInternationalDevelopment = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/flag_international_development.png";
        public const string FlagRed = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/flag_red.png";
        public const string FlagSpanish = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/flag_spanish.png";
        public const string FlagWhite = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/flag_white.png";
        public const string FlagYellow = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/flag_yellow.png";
        /// <summary>
        /// The Folder members form the longest run sharing one prefix. Each colour or purpose is
        /// its own file, and FoldersBlue, with the plural, is yet another distinct image.
        /// </summary>
        public const string FolderBabyBlue = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/folder_baby_blue.png";
        public const string FolderBlue = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/folder_blue.png";
        public const string FolderBookmarks = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/folder_bookmarks.png";
        public const string FolderBox = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/folder_box.png";
        public const string FolderBrown = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/folder_brown.png";
        public const string FolderCyan = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/folder_cyan.png";
        public const string FolderDevelopment = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/folder_development.png";
        public const string FolderDownloads = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/folder_downloads.png";
        public const string FolderGreen = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/folder_green.png";
        public const string FolderGrey = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/folder_grey.png";
        public const string FolderHome = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/folder_home.png";
        public const string FolderHtml = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/folder_html.png";
        public const string FolderImage = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/folder_image.png";
        public const string FolderImportant = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/folder_important.png";
        public const string FolderLocked = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/folder_locked.png";
        public const string FolderNetwork = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/folder_network.png";
        public const string FolderOrange = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/folder_orange.png";
        public const string FolderOrangeSimple = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/folder_orange_simple.png";
        public const string FolderPencil = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/folder_pencil.png";
        public const string FolderPrint = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/folder_print.png";
        public const string FolderRed = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/folder_red.png";
        public const string FolderSound = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/folder_sound.png";
        public const string FolderViolet = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/folder_violet.png";
        public const string FolderYellow = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/folder_yellow.png";
        public const string FoldersBlue = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/folders_blue.png";
        public const string Fonts = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/fonts.png";
        public const string Games = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/games.png";
        public const string Gear = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/gear.png";
        public const string GearsConsole = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/gears_console.png";
        public const string GearsSystem = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/gears_system.png";
        public const string GlagGreen = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/glag_green.png";
        public const string Globe = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/globe.png";
        public const string Goodies = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/goodies.png";
        public const string Hammer = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/hammer.png";
        public const string HardwareInfo = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/hardware_info.png";
        public const string Heart = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/heart.png";
        public const string HeartRed = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/heart_red.png";
        public const string Help = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/help.png";
        /// <summary>
        /// Home, HomeSimpleBlue and HouseSimpleOrange are three separate images. The third uses a
        /// different stem, so a prefix search on Home finds only two of them.
        /// </summary>
        public const string Home = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/home.png";
        public const string HomeSimpleBlue = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/home_simple_blue.png";
        public const string HouseSimpleOrange = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/house_simple_orange.png";
        /// <summary>
        /// Members with the Icon prefix come from file names that begin with icon_, not from any
        /// special handling. IconPlusGreen here and PlusGreen further down are different files, as
        /// are IconX, SymbolX and SymbolStopX.
        /// </summary>
        public const string IconCalendarBlue = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/icon_calendar_blue.png";
        public const string IconCart = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/icon_cart.png";
        public const string IconCheck = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/icon_check.png";
        public const string IconKeyBlue = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/icon_key_blue.png";
        public const string IconMinus = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/icon_minus.png";
        public const string IconPadlock = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/icon_padlock.png";
        public const string IconPlusGreen = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/icon_plus_green.png";
        public const string IconX = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/icon_x.png";
        /// <summary>
        /// The Info members differ by colour and by Solid. InfoGreen and InfoGreenSolid are
        /// distinct images, so swapping one for the other changes what users see even though the
        /// names are close.
        /// </summary>
        public const string InfoBlue = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/info_blue.png";
        public const string InfoGreen = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/info_green.png";
        public const string InfoGreenSolid = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/info_green_solid.png";
        public const string InfoRed = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/info_red.png";
        public const string InfoYellow = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/info_yellow.png";
        public const string InquiryTodo = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/inquiry_todo.png";
        public const string Journal = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/journal.png";
        public const string KeyGreen = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/key_green.png";
        public const string KeysBlack = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/keys_black.png";
        public const string Landscape = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/landscape.png";
        public const string LightbulbWhite = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/lightbulb_white.png";
        public const string LightbulbYellow = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/lightbulb_yellow.png";
        public const string LightbulbYellowSideways = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/lightbulb_yellow_sideways.png";
        public const string Lightning = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/lightning.png";
        /// <summary>
        /// LockBlue, LockRed, IconPadlock and SystemLock are four unrelated files; none is derived
        /// from another.
        /// </summary>
        public const string LockBlue = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/lock_blue.png";
        public const string LockRed = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/lock_red.png";
        public const string MagicFilters = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/magic_filters.png";
        public const string Magicwand = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/magicwand.png";
        public const string MagicwandGreen = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/magicwand_green.png";
        public const string MagicwandSimple = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/magicwand_simple.png";
        public const string Magnet = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/magnet.png";
        public const string MagnifyingGlass = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/magnifying_glass.png";
        public const string MailCompose = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/mail_compose.png";
        public const string MailReceive = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/mail_receive.png";
        public const string MailWhiteOpened = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/mail_white_opened.png";
        public const string MailWhiteUnopened = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/mail_white_unopened.png";
        public const string MailYellow = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/mail_yellow.png";
        public const string Map = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/map.png";
        /// <summary>
        /// The Money members locate four currency-symbol pictures. Nothing here formats or converts
        /// amounts; the constants only point at images.
        /// </summary>
        public const string MoneyDollar = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/money_dollar.png";
        public const string MoneyEuro = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/money_euro.png";
        public const string MoneyPound = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/money_pound.png";
        public const string MoneyYen = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/money_yen.png";
        public const string MonitorsMultiple = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/monitors_multiple.png";
        public const string Network = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/network.png";
        public const string NetworkComputer = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/network_computer.png";
        /// <summary>
        /// Notes, NotesDelete, NotesSimple and NotesSticky are four files sharing a stem. A delete
        /// action and its plain counterpart use separate pictures, so a view showing both states
        /// must reference both members.
        /// </summary>
        public const string Notes = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/notes.png";
        public const string NotesDelete = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/notes_delete.png";
        public const string NotesSimple = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/notes_simple.png";
        public const string NotesSticky = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/notes_sticky.png";
        public const string OctetStream = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/octet_stream.png";
        public const string Onebit = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/onebit.png";
        public const string Pen = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/pen.png";
        public const string Pencil = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/pencil.png";
        public const string PercentageBlack = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/percentage_black.png";
        /// <summary>
        /// The Person members and the later User and Users members overlap in meaning but point to
        /// separate files. A view that mixes them may show images of differing style, since each
        /// member is just an independent address.
        /// </summary>
        public const string Person = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/person.png";
        public const string PersonFind = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/person_find.png";
        public const string PersonMan = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/person_man.png";
        public const string PersonNew = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/person_new.png";
        public const string PersonWoman = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/person_woman.png";
        public const string PersonWomanMan = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/person_woman_man.png";
        public const string PersonnelBadge = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/personnel_badge.png";
        public const string Plasmoid = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/plasmoid.png";
        public const string PlusGreen = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/plus_green.png";
        public const string PlusOrange = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/plus_orange.png";
        public const string PreferencesContactList = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/preferences_contact_list.png";
        public const string PreferencesDesktopPrinter = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/preferences_desktop_printer.png";
        public const string PreferencesDesktopScreensaver = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/preferences_desktop_screensaver.png";
        public const string PreferencesDesktopTheme = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/preferences_desktop_theme.png";
        public const string PreferencesFavorites = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/preferences_favorites.png";
        public const string PreferencesSystem = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/preferences_system.png";
        public const string Present = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/present.png";
        /// <summary>
        /// ProductPackage and its Deb and Zip variants are separate images. Zip, at the end of the
        /// small icons, is yet another file with a different stem.
        /// </summary>
        public const string ProductPackage = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/product_package.png";
        public const string ProductPackageDeb = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/product_package_deb.png";
        public const string ProductPackageZip = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/product_package_zip.png";
        public const string ProductPackagesUnzip = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/product_packages_unzip.png";
        public const string ProductPackagesZipping = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/product_packages_zipping.png";
        public const string ProductsEyes = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/products_eyes.png";
        /// <summary>
        /// The Program members share only the program_ stem of their file names. ProgramCalculator
        /// and Calculator, like ProgramPdf and AcrobatPdf, are different files.
        /// </summary>
        public const string ProgramCalculator = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/program_calculator.png";
        public const string ProgramConsole = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/program_console.png";
        public const string ProgramDesigner = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/program_designer.png";
        public const string ProgramEngineering = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/program_engineering.png";
        public const string ProgramLaunch = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/program_launch.png";
        public const string ProgramPdf = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/program_pdf.png";
        public const string ProgramVault = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/program_vault.png";
        /// <summary>
        /// Question, QuestionMarkBlue and QuestionMarkBlue2 are three files. A trailing digit, as
        /// in Smiley2 and Tasks2, is part of the file name and does not select a size or style
        /// through code.
        /// </summary>
        public const string Question = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/question.png";
        public const string QuestionMarkBlue = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/question_mark_blue.png";
        public const string QuestionMarkBlue2 = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/question_mark_blue2.png";
        public const string Rebuild = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/rebuild.png";
        public const string Recycled = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/recycled.png";
        public const string Roll = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/roll.png";
        public const string Route = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/route.png";
        public const string Rss = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/rss.png";
        public const string RssFeed = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/rss_feed.png";
        public const string Scissors = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/scissors.png";
        public const string Screensaver = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/screensaver.png";
        public const string ShieldBlue = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/shield_blue.png";
        public const string ShieldRed = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/shield_red.png";
        public const string ShirtBlue = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/shirt_blue.png";
        public const string Shirts = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/shirts.png";
        public const string ShoppingBasket = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/shopping_basket.png";
        public const string Smiley = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/smiley.png";
        public const string SmileyDevil = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/smiley_devil.png";
        public const string SmileyFrowny = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/smiley_frowny.png";
        public const string SmileyGrin = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/smiley_grin.png";
        public const string SmileySad = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/smiley_sad.png";
        public const string SmileyWinkey = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/smiley_winkey.png";
        public const string Smiley2 = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/smiley2.png";
        public const string Snippets = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/snippets.png";
        public const string SoundGreen = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/sound_green.png";
        public const string SoundMusic = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/sound_music.png";
        public const string SoundNote = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/sound_note.png";
        public const string SoundSpeaker = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/sound_speaker.png";
        /// <summary>
        /// StarHalf, StarWhite and StarWhole are separate pictures. A rating display built from
        /// them must choose the member for each position itself, because this type offers no method
        /// that maps a number to stars.
        /// </summary>
        public const string StarHalf = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/star_half.png";
        public const string StarWhite = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/star_white.png";
        public const string StarWhole = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/star_whole.png";
        public const string StopLight = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/stop_light.png";
        /// <summary>
        /// The four SymbolArrow members differ only by direction. A caller that needs a direction
        /// chosen at runtime must pick among them itself, for example with a switch, since this
        /// type offers no lookup for them.
        /// </summary>
        public const string SymbolArrowDownGreen = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/symbol_arrow_down_green.png";
        public const string SymbolArrowLeftGreen = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/symbol_arrow_left_green.png";
        public const string SymbolArrowRightGreen = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/symbol_arrow_right_green.png";
        public const string SymbolArrowUpGreen = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/symbol_arrow_up_green.png";
        public const string SymbolCheckGreen = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/symbol_check_green.png";
        public const string SymbolMinus = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/symbol_minus.png";
        public const string SymbolStopX = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/symbol_stop_x.png";
        public const string SymbolX = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/symbol_x.png";
        /// <summary>
        /// The System members share the system_ file-name stem but are distinct images.
        /// SystemReportBug and SystemReportBugSimple, like SystemSettings and
        /// SystemSettingsPersonal, are pairs of different files.
        /// </summary>
        public const string SystemConfigureToolbars = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/system_configure_toolbars.png";
        public const string SystemDevelopment = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/system_development.png";
        public const string SystemFileManager = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/system_file_manager.png";
        public const string SystemLock = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/system_lock.png";
        public const string SystemLogViewer = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/system_log_viewer.png";
        public const string SystemNetwork = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/system_network.png";
        public const string SystemPreferences = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/system_preferences.png";
        public const string SystemReportBug = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/system_report_bug.png";
        public const string SystemReportBugSimple = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/system_report_bug_simple.png";
        public const string SystemReset = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/system_reset.png";
        public const string SystemSettings = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/system_settings.png";
        public const string SystemSettingsPersonal = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/system_settings_personal.png";
        public const string SystemSetup = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/system_setup.png";
        public const string SystemUsers = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/system_users.png";
        public const string Tablet = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/tablet.png";
        /// <summary>
        /// Tag members come in plain and Full variants. Full exists only for blue, green and
        /// orange, so colours such as yellow, white and brown have no Full counterpart here.
        /// </summary>
        public const string TagBlue = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/tag_blue.png";
        public const string TagBrown = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/tag_brown.png";
        public const string TagFullBlue = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/tag_full_blue.png";
        public const string TagFullGreen = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/tag_full_green.png";
        public const string TagFullOrange = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/tag_full_orange.png";
        public const string TagGreen = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/tag_green.png";
        public const string TagOrange = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/tag_orange.png";
        public const string TagWhite = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/tag_white.png";
        public const string TagYellow = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/tag_yellow.png";
        /// <summary>
        /// TaksClear and TaskTodo use different stems in both member name and literal, so a search
        /// for Task alone does not find TaksClear.
        /// </summary>
        public const string TaksClear = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/taks_clear.png";
        public const string TaskTodo = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/task_todo.png";
        public const string Tasks = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/tasks.png";
        public const string Tasks2 = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/tasks2.png";
        public const string Telescope = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/telescope.png";
        public const string TicTacToe = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/tic_tac_toe.png";
        public const string TimeHistory = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/time_history.png";
        public const string Tools = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/tools.png";
        public const string Toxic = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/toxic.png";
        /// <summary>
        /// TrashBlue, TrashcanEmpty and TrashcanFull are three files. Empty and full states are
        /// separate images rather than one image changed by code, so a view showing a state must
        /// pick the matching member.
        /// </summary>
        public const string TrashBlue = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/trash_blue.png";
        public const string TrashcanEmpty = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/trashcan_empty.png";
        public const string TrashcanFull = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/trashcan_full.png";
        public const string TreeGreen = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/tree_green.png";
        public const string Typewriter = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/typewriter.png";
        public const string UserAdd = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/user_add.png";
        public const string UserInfo = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/user_info.png";
        public const string UserOffline = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/user_offline.png";
        public const string UserPassword = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/user_password.png";
        public const string UserSettings = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/user_settings.png";
        public const string UserSimple = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/user_simple.png";
        public const string UserSimpleAdd = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/user_simple_add.png";
        public const string UserSimpleDelete = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/user_simple_delete.png";
        public const string UserSimpleOutlineBlue = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/user_simple_outline_blue.png";
        public const string UserWarning = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/user_warning.png";
        public const string UsersSimple = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/users_simple.png";
        public const string UsersSimpleAdd = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/users_simple_add.png";
        public const string UsersSimpleDelete = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/users_simple_delete.png";
        public const string UsersSimpleOutlineBlue = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/users_simple_outline_blue.png";
        public const string UsersSimpleWarning = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/users_simple_warning.png";
        /// <summary>
        /// Video is a single fixed image. Unlike the large file-type images below, no small icon is
        /// reachable through an extension lookup; callers name these members directly.
        /// </summary>
        public const string Video = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/video.png";
        public const string WalletClosed = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/wallet_closed.png";
        public const string WalletClosedCards = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/wallet_closed_cards.png";
        public const string WalletOpen = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/wallet_open.png";
        /// <summary>
        /// Warning, UserWarning and UsersSimpleWarning are separate images. None of these constants
        /// carries meaning beyond the file it locates.
        /// </summary>
        public const string Warning = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/warning.png";
        public const string Wrench = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/wrench.png";
        /// <summary>
        /// Zip is the last entry in the small-icon folder. The members after it come from a
        /// different folder of the same bucket and are used mainly through the extension lookup
        /// below.
        /// </summary>
        public const string Zip = "https://s3.amazonaws.com/galsanex/CampusTrakker/Icons/zip.png";
        /// <summary>
        /// UnknownFileTypeLarge is not a value in THUMB_REFERENCE. It is used only as the fallback
        /// in GetLargeThumb, so any extension that does not exactly match a key gets this image.
        /// </summary>
        public const string UnknownFileTypeLarge = "https://s3.amazonaws.com/galsanex/themes/images/big-icon-unknown.png";
        /// <summary>
        /// These large images are also const, so the same rebuild rule applies. GetLargeThumb
        /// returns the literals compiled into this assembly, while code that names PDFLarge
        /// directly carries its own copy.
        /// </summary>
        public const string PDFLarge = "https://s3.amazonaws.com/galsanex/themes/images/big-icon-pdf.png";
        public const string MP4Large = "https://s3.amazonaws.com/galsanex/themes/images/big-icon-mp4.png";
        public const string AVILarge = "https://s3.amazonaws.com/galsanex/themes/images/big-icon-avi.png";
        public const string WMALarge = "https://s3.amazonaws.com/galsanex/themes/images/big-icon-wma.png";
        /// <summary>
        /// JPGLarge is the value for two keys, .jpg and .jpeg, so both spellings of the extension
        /// give the same image. It is the only large image shared by more than one key.
        /// </summary>
        public const string JPGLarge = "https://s3.amazonaws.com/galsanex/themes/images/big-icon-jpg.png";
        public const string PNGLarge = "https://s3.amazonaws.com/galsanex/themes/images/big-icon-png.png";
        public const string GIFLarge = "https://s3.amazonaws.com/galsanex/themes/images/big-icon-gif.png";

        /// <summary>
        /// Maps a lower-case extension, dot included, to a large thumbnail address. It uses the
        /// default string comparer, which compares ordinally and is case-sensitive, so .jpg matches
        /// while .JPG and jpg without the dot do not. Readonly fixes only the reference: the public
        /// Dictionary can still be edited, so other code could add entries at runtime and
        /// GetLargeThumb would return them. Dictionary supports concurrent reads when nothing
        /// writes to it; reading while another thread writes is not supported.
        /// </summary>
        public static readonly Dictionary<string, string> THUMB_REFERENCE = new Dictionary<string, string>()
        {
            {".avi", AVILarge },
            {".pdf", PDFLarge },
            {".mp4", MP4Large },
            {".wma", WMALarge },
            {".jpg", JPGLarge },
            {".jpeg", JPGLarge },
            {".png", PNGLarge },
            {".gif", GIFLarge }
        };

        /// <summary>
        /// Returns the large image for a file extension. The argument must include the leading dot
        /// and match a key exactly, letter case included. Traces: ".pdf" finds PDFLarge, and
        /// ".jpeg" finds JPGLarge. ".PDF" and "pdf" are not keys, so each returns
        /// UnknownFileTypeLarge. A null argument is not handled here; Dictionary.ContainsKey throws
        /// ArgumentNullException for a null key.
        /// </summary>
        public static string GetLargeThumb(string ext)
        {
            // Looks the key up twice, once with ContainsKey and once with the indexer. The
            // conditional sends a missing key straight to the fallback, so the indexer is reached
            // only for a key that ContainsKey has just found.
            return THUMB_REFERENCE.ContainsKey(ext) ? THUMB_REFERENCE[ext] : UnknownFileTypeLarge;
        }
        

        /// <summary>
        /// MyAccount is a plain public static field, neither const nor readonly. Callers read it at
        /// runtime, so any code may assign a new address and later reads will see it. This differs
        /// from the const members, whose values are fixed inside each compiled caller. The static
        /// initializer sets it no later than the first access to a static field of the type.
        /// </summary>
        public static string MyAccount = "https://s3.amazonaws.com/galsanex/themes/default/images/my-account.png";
        /// <summary>
        /// LoadingImage follows the same runtime rule as MyAccount. It is the only member whose
        /// literal names a GIF file rather than a PNG, which matters to any code that infers a
        /// format from the address. GetLargeThumb never returns it.
        /// </summary>
        public static string LoadingImage = "https://s3.amazonaws.com/galsanex/themes/images/loading_icon.gif";
        
    }
}
