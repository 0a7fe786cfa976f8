-- The platform's tables in the jalmevo database (connection string jalmevo.com): one CREATE TABLE for
-- every LINQ to SQL row class of src/Data that PlatformDataContext opens (the tw_ tables and
-- pCampaignDonationPage), its columns with the types, NULL/NOT NULL and primary key its [Table] and
-- [Column] attributes give. Generated from those attributes; no foreign keys (no association needs one).
-- tw_AssessmentNarrative is mapped to the schema public (Name="public.tw_AssessmentNarrative") with
-- PostgreSQL's type names; here the schema is made (the error of a database that has it already
-- is let go) and the types are SQL Server's (uuid -> uniqueidentifier, text -> nvarchar(max),
-- timestamp -> datetime, as its CLR types Guid, string and DateTime take them).
-- Batches are separated by GO.

BEGIN TRY
    EXEC (N'CREATE SCHEMA [public]');
END TRY
BEGIN CATCH
END CATCH
GO

CREATE TABLE [dbo].[pCampaignDonationPage] (
    [DonationType] nvarchar(50) NULL,
    [Amount] money NULL,
    [Paid] money NULL,
    [DonatedOn] nvarchar(50) NULL,
    [CanceledDate] nvarchar(50) NULL,
    [ExpiredDate] nvarchar(50) NULL,
    [UnpaidOverdue] money NULL,
    [UnpaidFuture] money NULL,
    [TotalProjectedLeft] money NULL,
    [TotalProjected] money NULL
);
GO

CREATE TABLE [dbo].[tw_AccountingClass] (
    [AccountingClassID] uniqueidentifier NOT NULL,
    [ParentAccountingClassID] uniqueidentifier NULL,
    [Title] nvarchar(100) NOT NULL,
    [Description] nvarchar(1000) NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [TitleFull] nvarchar(500) NOT NULL,
    [AccountingTitle] nvarchar(500) NULL,
    CONSTRAINT [PK_tw_AccountingClass] PRIMARY KEY ([AccountingClassID])
);
GO

CREATE TABLE [dbo].[tw_AccountingItem] (
    [AccountingItemID] uniqueidentifier NOT NULL,
    [ParentAccountingItemID] uniqueidentifier NULL,
    [InvoiceLineItemType] nvarchar(50) NOT NULL,
    [DefaultAccountingClassID] uniqueidentifier NULL,
    [Title] nvarchar(100) NOT NULL,
    [Description] nvarchar(1000) NULL,
    [IsSystem] bit NULL,
    [Default] bit NOT NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [TitleFull] nvarchar(500) NOT NULL,
    [AccountingTitle] nvarchar(500) NULL,
    CONSTRAINT [PK_tw_AccountingItem] PRIMARY KEY ([AccountingItemID])
);
GO

CREATE TABLE [dbo].[tw_AccountingPaymentMethod] (
    [AccountingPaymentMethodID] uniqueidentifier NOT NULL,
    [Title] nvarchar(max) NOT NULL,
    CONSTRAINT [PK_tw_AccountingPaymentMethod] PRIMARY KEY ([AccountingPaymentMethodID])
);
GO

CREATE TABLE [dbo].[tw_Activity] (
    [ActivityID] uniqueidentifier NOT NULL,
    [ActivityTypeID] uniqueidentifier NOT NULL,
    [ActivityTemplateID] uniqueidentifier NULL,
    [ParentID] uniqueidentifier NULL,
    [ParentSystemClassID] int NULL,
    [Title] nvarchar(100) NOT NULL,
    [Description] nvarchar(1000) NOT NULL,
    [Instructions] nvarchar(max) NOT NULL,
    [SupervisorPersonID] uniqueidentifier NULL,
    [VolunteerEventID] uniqueidentifier NULL,
    [DefaultBlockSizeMinutes] int NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_Activity] PRIMARY KEY ([ActivityID])
);
GO

CREATE TABLE [dbo].[tw_ActivityLog] (
    [ActivityLogID] uniqueidentifier NOT NULL,
    [UserID] uniqueidentifier NULL,
    [HistoryLogID] uniqueidentifier NULL,
    [SystemAlertID] uniqueidentifier NULL,
    [OccurredOn] datetime NOT NULL,
    [Origin] nvarchar(100) NOT NULL,
    [ActivityType] nvarchar(100) NOT NULL,
    [InformationJSON] nvarchar(max) NULL,
    [IPAddress] nvarchar(50) NOT NULL,
    [Reviewed] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ActivityLog] PRIMARY KEY ([ActivityLogID])
);
GO

CREATE TABLE [dbo].[tw_ActivityTemplate] (
    [ActivityTemplateID] uniqueidentifier NOT NULL,
    [ActivityTypeID] uniqueidentifier NOT NULL,
    [SupervisorPersonID] uniqueidentifier NULL,
    [Title] nvarchar(100) NOT NULL,
    [Description] nvarchar(1000) NULL,
    [Instructions] nvarchar(max) NULL,
    [DefaultBlockSizeInMinutes] int NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ActivityTemplate] PRIMARY KEY ([ActivityTemplateID])
);
GO

CREATE TABLE [dbo].[tw_ActivityTemplateTimeSlotTemplate] (
    [ActivityTemplateTimeSlotTemplateID] uniqueidentifier NOT NULL,
    [ActivityTemplateID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [TimeDescription] nvarchar(1000) NULL,
    [NeededBlocks] int NOT NULL,
    [BlockSizeInMinutes] int NOT NULL,
    [MinimumBlocks] int NOT NULL,
    [MaximumBlocks] int NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ActivityTemplateTimeSlotTemplate] PRIMARY KEY ([ActivityTemplateTimeSlotTemplateID])
);
GO

CREATE TABLE [dbo].[tw_ActivityTimeSlot] (
    [ActivityTimeSlotID] uniqueidentifier NOT NULL,
    [ActivityID] uniqueidentifier NOT NULL,
    [RecurrenceRuleID] uniqueidentifier NULL,
    [UseOccurrences] bit NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [TimeDescription] nvarchar(1000) NOT NULL,
    [BeginDate] varchar(50) NULL,
    [EndDate] varchar(50) NULL,
    [NeededBlocks] int NOT NULL,
    [BlockSizeInMinutes] int NOT NULL,
    [MinimumBlocks] int NOT NULL,
    [MaximumBlocks] int NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ActivityTimeSlot] PRIMARY KEY ([ActivityTimeSlotID])
);
GO

CREATE TABLE [dbo].[tw_ActivityType] (
    [ActivityTypeID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Description] nvarchar(1000) NULL,
    [Default] bit NOT NULL,
    [Order] int NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ActivityType] PRIMARY KEY ([ActivityTypeID])
);
GO

CREATE TABLE [dbo].[tw_Address] (
    [AddressID] uniqueidentifier NOT NULL,
    [Company] nvarchar(max) NULL,
    [Address1] nvarchar(max) NULL,
    [Address2] nvarchar(max) NULL,
    [City] nvarchar(max) NULL,
    [Region] nvarchar(max) NULL,
    [PostalCode] nvarchar(max) NULL,
    [CountryCode] nvarchar(max) NULL,
    [County] nvarchar(max) NULL,
    [SalutationFirstname] nvarchar(max) NULL,
    [SalutationLastname] nvarchar(max) NULL,
    [FamilySalutation] nvarchar(max) NULL,
    [Greeting] nvarchar(max) NULL,
    [SalutationFirstnameOverride] nvarchar(max) NULL,
    [SalutationLastnameOverride] nvarchar(max) NULL,
    [FamilySalutationOverride] nvarchar(max) NULL,
    [GreetingOverride] nvarchar(max) NULL,
    [Longitude] decimal(9,4) NULL,
    [Latitude] decimal(9,4) NULL,
    [LocationIsNotPrecise] bit NOT NULL,
    [DoNotPublish] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_Address] PRIMARY KEY ([AddressID])
);
GO

CREATE TABLE [dbo].[tw_AddressJoin] (
    [AddressJoinID] uniqueidentifier NOT NULL,
    [AddressID] uniqueidentifier NOT NULL,
    [ParentID] uniqueidentifier NOT NULL,
    [ParentSystemClassID] int NOT NULL,
    [AddressTypeID] uniqueidentifier NOT NULL,
    [ReceiveMail] bit NOT NULL,
    [SendOfficialDocs] bit NOT NULL,
    [Default] bit NOT NULL,
    [DefaultBilling] bit NOT NULL,
    [DefaultShipping] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_AddressJoin] PRIMARY KEY ([AddressJoinID])
);
GO

CREATE TABLE [dbo].[tw_AddressType] (
    [AddressTypeID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Default] bit NOT NULL,
    [IsPublic] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_AddressType] PRIMARY KEY ([AddressTypeID])
);
GO

CREATE TABLE [dbo].[tw_Admission] (
    [AdmissionID] uniqueidentifier NOT NULL,
    [StudentID] uniqueidentifier NOT NULL,
    [InquiryID] uniqueidentifier NULL,
    [AdmittedProgramID] uniqueidentifier NULL,
    [AdmittedDate] varchar(50) NULL,
    [AdmittedTermID] uniqueidentifier NULL,
    [DefaultCreditTypeID] uniqueidentifier NULL,
    [ClassOfID] uniqueidentifier NOT NULL,
    [GraduationDate] varchar(50) NULL,
    [TranscriptNotes] nvarchar(1000) NOT NULL,
    [IncludeInRankings] bit NOT NULL,
    [SchoolDistrictID] uniqueidentifier NULL,
    [CumulativeGPA] decimal(9,4) NULL,
    [CumulativeGPALastUpdated] datetime NULL,
    [ClassRank] int NULL,
    [ClassRankLastUpdated] datetime NULL,
    [ProgramTitleOverride] nvarchar(100) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [CoreRequirementNote] nvarchar(1000) NULL,
    [DiplomaTypeID] uniqueidentifier NULL,
    [GraduationProgramOfStudyID] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_Admission] PRIMARY KEY ([AdmissionID])
);
GO

CREATE TABLE [dbo].[tw_AdmissionDetail] (
    [AdmissionDetailID] uniqueidentifier NOT NULL,
    [AdmissionID] uniqueidentifier NOT NULL,
    [MatriculationStatusID] uniqueidentifier NOT NULL,
    [Reason] nvarchar(255) NULL,
    [AdmittedDate] varchar(50) NOT NULL,
    [AdmittedTermJoinProgramID] uniqueidentifier NOT NULL,
    [LeftDate] varchar(50) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_AdmissionDetail] PRIMARY KEY ([AdmissionDetailID])
);
GO

CREATE TABLE [dbo].[tw_AdmissionLog] (
    [AdmissionLogID] uniqueidentifier NOT NULL,
    [AdmissionID] uniqueidentifier NOT NULL,
    [MatriculationStatusID] uniqueidentifier NOT NULL,
    [BeginDate] nvarchar(50) NOT NULL,
    [LeftStatusID] uniqueidentifier NULL,
    [LeftDate] nvarchar(50) NULL,
    [LeftReason] nvarchar(max) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_AdmissionLog] PRIMARY KEY ([AdmissionLogID])
);
GO

CREATE TABLE [dbo].[tw_Alert] (
    [AlertID] uniqueidentifier NOT NULL,
    [SystemAlertID] uniqueidentifier NOT NULL,
    [OutputType] nvarchar(50) NOT NULL,
    [DistributionListID] uniqueidentifier NOT NULL,
    [ParentID] uniqueidentifier NULL,
    [ParentSystemClassID] int NULL,
    [ComparisonData] nvarchar(max) NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_Alert] PRIMARY KEY ([AlertID])
);
GO

CREATE TABLE [dbo].[tw_Alumnus] (
    [AlumnusID] uniqueidentifier NOT NULL,
    [PersonID] uniqueidentifier NOT NULL,
    [ApplicationRoleTypeID] uniqueidentifier NOT NULL,
    [StudentID] uniqueidentifier NULL,
    [ClassOfID] uniqueidentifier NULL,
    [GraduationDate] varchar(50) NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_Alumnus] PRIMARY KEY ([AlumnusID])
);
GO

CREATE TABLE [dbo].[tw_ApplicationRolePermission] (
    [ApplicationRolePermissionID] uniqueidentifier NOT NULL,
    [ParentID] uniqueidentifier NOT NULL,
    [ParentSystemClassID] int NOT NULL,
    [ApplicationPermissionCode] nvarchar(50) NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ApplicationRolePermission] PRIMARY KEY ([ApplicationRolePermissionID])
);
GO

CREATE TABLE [dbo].[tw_ApplicationRoleType] (
    [ApplicationRoleTypeID] uniqueidentifier NOT NULL,
    [ApplicationRoleCode] nvarchar(50) NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Description] nvarchar(1000) NULL,
    [Default] bit NOT NULL,
    [Order] int NOT NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ApplicationRoleType] PRIMARY KEY ([ApplicationRoleTypeID])
);
GO

CREATE TABLE [dbo].[tw_Assessment] (
    [AssessmentID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Abbreviation] nvarchar(50) NOT NULL,
    [Value] decimal(9,4) NOT NULL,
    [HonorsValue] decimal(9,4) NULL,
    [EarnedCredit] bit NOT NULL,
    [InGPA] bit NOT NULL,
    [IsSystem] bit NOT NULL,
    [Order] int NOT NULL,
    [Active] bit NOT NULL,
    [PercentAtLeast] decimal(9,4) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [InCollegeAdmissionGPA] bit NOT NULL,
    [CollegeAdmissionValue] decimal(9,4) NULL,
    [CollegeAdmissionHonorsValue] decimal(9,4) NULL,
    [PercentWhenLetterGrade] decimal(9,4) NULL,
    [AssessmentGroupID] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_Assessment] PRIMARY KEY ([AssessmentID])
);
GO

CREATE TABLE [dbo].[tw_AssessmentGroup] (
    [AssessmentGroupID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Default] bit NOT NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_AssessmentGroup] PRIMARY KEY ([AssessmentGroupID])
);
GO

CREATE TABLE [public].[tw_AssessmentNarrative] (
    [AssessmentNarrativeID] uniqueidentifier NOT NULL,
    [RegistrationJoinAssessmentPeriodID] uniqueidentifier NOT NULL,
    [NarrativeText] nvarchar(max) NOT NULL,
    [AssessmentNarrativeTypeID] uniqueidentifier NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_AssessmentNarrative] PRIMARY KEY ([AssessmentNarrativeID])
);
GO

CREATE TABLE [dbo].[tw_AssessmentNarrativeTemplate] (
    [AssessmentNarrativeTemplateID] uniqueidentifier NOT NULL,
    [AssessmentNarrativeTypeID] uniqueidentifier NOT NULL,
    [Text] nvarchar(max) NOT NULL,
    [ReportKey] nvarchar(1000) NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_AssessmentNarrativeTemplate] PRIMARY KEY ([AssessmentNarrativeTemplateID])
);
GO

CREATE TABLE [dbo].[tw_AssessmentNarrativeType] (
    [AssessmentNarrativeTypeID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Code] nvarchar(100) NOT NULL,
    [Default] bit NOT NULL,
    [Order] int NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_AssessmentNarrativeType] PRIMARY KEY ([AssessmentNarrativeTypeID])
);
GO

CREATE TABLE [dbo].[tw_AssessmentPeriod] (
    [AssessmentPeriodID] uniqueidentifier NOT NULL,
    [TermID] uniqueidentifier NOT NULL,
    [AssessmentPeriodTypeID] uniqueidentifier NOT NULL,
    [AssessmentDueDate] datetime NOT NULL,
    [AssociateDueDate] datetime NULL,
    [PublicMessage] nvarchar(1000) NULL,
    [IsFinal] bit NOT NULL,
    [ReleaseToParents] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [WeightPercentage] int NOT NULL,
    [ExcludeFromWeighting] bit NOT NULL,
    CONSTRAINT [PK_tw_AssessmentPeriod] PRIMARY KEY ([AssessmentPeriodID])
);
GO

CREATE TABLE [dbo].[tw_AssessmentPeriodType] (
    [AssessmentPeriodTypeID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Order] int NOT NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [Abbreviation] nvarchar(100) NULL,
    CONSTRAINT [PK_tw_AssessmentPeriodType] PRIMARY KEY ([AssessmentPeriodTypeID])
);
GO

CREATE TABLE [dbo].[tw_Attendance] (
    [AttendanceID] uniqueidentifier NOT NULL,
    [ParentID] uniqueidentifier NOT NULL,
    [ParentSystemClassID] int NOT NULL,
    [AttendeeID] uniqueidentifier NOT NULL,
    [AttendeeParentSystemClassID] int NOT NULL,
    [AttendedOn] varchar(50) NOT NULL,
    [ArrivalStatusID] uniqueidentifier NULL,
    [ArrivalTime] int NULL,
    [DepartureStatusID] uniqueidentifier NULL,
    [DepartureTime] int NULL,
    [RSVPID] uniqueidentifier NULL,
    [Optional] bit NOT NULL,
    [Note] nvarchar(max) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_Attendance] PRIMARY KEY ([AttendanceID])
);
GO

CREATE TABLE [dbo].[tw_AttendanceJoinPunishment] (
    [AttendanceJoinPunishmentID] uniqueidentifier NOT NULL,
    [AttendanceID] uniqueidentifier NOT NULL,
    [PunishmentID] uniqueidentifier NOT NULL,
    [IsClosed] bit NOT NULL,
    [Mute] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_AttendanceJoinPunishment] PRIMARY KEY ([AttendanceJoinPunishmentID])
);
GO

CREATE TABLE [dbo].[tw_AttendanceStatus] (
    [AttendanceStatusID] uniqueidentifier NOT NULL,
    [AttendanceStatusGroupID] uniqueidentifier NULL,
    [Title] nvarchar(100) NOT NULL,
    [Abbreviation] nvarchar(50) NULL,
    [Default] bit NOT NULL,
    [Order] int NOT NULL,
    [IsExcused] bit NOT NULL,
    [MissingNote] bit NOT NULL,
    [Present] bit NOT NULL,
    [OnAttendanceReports] bit NOT NULL,
    [Active] bit NOT NULL,
    [ShowOnKey] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_AttendanceStatus] PRIMARY KEY ([AttendanceStatusID])
);
GO

CREATE TABLE [dbo].[tw_AttendanceStatusGroup] (
    [AttendanceStatusGroupID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Display] nvarchar(100) NULL,
    [Default] bit NOT NULL,
    [Order] int NOT NULL,
    [Color] nvarchar(max) NULL,
    [IsArrival] bit NOT NULL,
    [UseWas] bit NOT NULL,
    [UseDays] bit NOT NULL,
    [ShowTime] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_AttendanceStatusGroup] PRIMARY KEY ([AttendanceStatusGroupID])
);
GO

CREATE TABLE [dbo].[tw_AttendanceStatusGroupAutoSet] (
    [AttendanceStatusGroupAutoSetID] uniqueidentifier NOT NULL,
    [OnType] nvarchar(50) NOT NULL,
    [AttendanceStatusID] uniqueidentifier NOT NULL,
    [ArrivalAttendanceStatusID] uniqueidentifier NULL,
    [CanChangeArrival] bit NOT NULL,
    [DepartureAttendanceStatusID] uniqueidentifier NULL,
    [CanChangeDeparture] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_AttendanceStatusGroupAutoSet] PRIMARY KEY ([AttendanceStatusGroupAutoSetID])
);
GO

CREATE TABLE [dbo].[tw_AttritionStatusJoin] (
    [AttritionStatusJoinID] uniqueidentifier NOT NULL,
    [ParentID] uniqueidentifier NOT NULL,
    [ParentSystemClassID] int NOT NULL,
    [StudentID] uniqueidentifier NOT NULL,
    [StatusCode] nvarchar(100) NOT NULL,
    [AttritionDate] nvarchar(50) NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_AttritionStatusJoin] PRIMARY KEY ([AttritionStatusJoinID])
);
GO

CREATE TABLE [dbo].[tw_BlockSchedule] (
    [BlockScheduleID] uniqueidentifier NOT NULL,
    [ClassID] uniqueidentifier NOT NULL,
    [BeginDate] varchar(50) NOT NULL,
    [EndDate] varchar(50) NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_BlockSchedule] PRIMARY KEY ([BlockScheduleID])
);
GO

CREATE TABLE [dbo].[tw_Calendar] (
    [CalendarID] uniqueidentifier NOT NULL,
    [Title] nvarchar(max) NOT NULL,
    [Description] nvarchar(max) NULL,
    [IsPublic] bit NOT NULL,
    [Color] nvarchar(max) NULL,
    [Active] bit NOT NULL,
    [Order] int NOT NULL,
    [HideByDefault] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_Calendar] PRIMARY KEY ([CalendarID])
);
GO

CREATE TABLE [dbo].[tw_CalendarFeed] (
    [CalendarFeedID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Description] nvarchar(max) NULL,
    [IsPublic] bit NOT NULL,
    [PersonID] uniqueidentifier NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_CalendarFeed] PRIMARY KEY ([CalendarFeedID])
);
GO

CREATE TABLE [dbo].[tw_CalendarFeedJoinCalendar] (
    [CalendarFeedJoinCalendarID] uniqueidentifier NOT NULL,
    [CalendarFeedID] uniqueidentifier NOT NULL,
    [CalendarID] uniqueidentifier NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_CalendarFeedJoinCalendar] PRIMARY KEY ([CalendarFeedJoinCalendarID])
);
GO

CREATE TABLE [dbo].[tw_CalendarJoinApplicationRoleType] (
    [CalendarJoinApplicationRoleTypeID] uniqueidentifier NOT NULL,
    [CalendarID] uniqueidentifier NOT NULL,
    [ApplicationRoleTypeID] uniqueidentifier NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_CalendarJoinApplicationRoleType] PRIMARY KEY ([CalendarJoinApplicationRoleTypeID])
);
GO

CREATE TABLE [dbo].[tw_CalendarJoinEvent] (
    [CalendarJoinEventID] uniqueidentifier NOT NULL,
    [CalendarID] uniqueidentifier NOT NULL,
    [EventID] uniqueidentifier NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_CalendarJoinEvent] PRIMARY KEY ([CalendarJoinEventID])
);
GO

CREATE TABLE [dbo].[tw_Chart] (
    [ChartID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Type] nvarchar(50) NOT NULL,
    [Orientation] nvarchar(50) NOT NULL,
    [GroupBy] nvarchar(100) NOT NULL,
    [StartProgramID] uniqueidentifier NULL,
    [EndProgramID] uniqueidentifier NULL,
    [ProgramGroupID] uniqueidentifier NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_Chart] PRIMARY KEY ([ChartID])
);
GO

CREATE TABLE [dbo].[tw_ChartBundle] (
    [ChartBundleID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [OwnerUserID] uniqueidentifier NOT NULL,
    [IsPublic] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ChartBundle] PRIMARY KEY ([ChartBundleID])
);
GO

CREATE TABLE [dbo].[tw_ChartBundleJoinApplicationRoleType] (
    [ChartBundleJoinApplicationRoleTypeID] uniqueidentifier NOT NULL,
    [ChartBundleID] uniqueidentifier NOT NULL,
    [ApplicationRoleTypeID] uniqueidentifier NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ChartBundleJoinApplicationRoleType] PRIMARY KEY ([ChartBundleJoinApplicationRoleTypeID])
);
GO

CREATE TABLE [dbo].[tw_ChartBundleJoinChart] (
    [ChartBundleJoinChartID] uniqueidentifier NOT NULL,
    [ChartBundleID] uniqueidentifier NOT NULL,
    [ChartID] uniqueidentifier NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ChartBundleJoinChart] PRIMARY KEY ([ChartBundleJoinChartID])
);
GO

CREATE TABLE [dbo].[tw_ChartDataColumn] (
    [ChartDataColumnID] uniqueidentifier NOT NULL,
    [ChartID] uniqueidentifier NOT NULL,
    [DataColumnID] nvarchar(100) NOT NULL,
    [OverrideTitle] nvarchar(100) NULL,
    [Order] int NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ChartDataColumn] PRIMARY KEY ([ChartDataColumnID])
);
GO

CREATE TABLE [dbo].[tw_ChartDateRange] (
    [ChartDateRangeID] uniqueidentifier NOT NULL,
    [ChartID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Order] int NOT NULL,
    [SelectionType] nvarchar(50) NOT NULL,
    [SelectionMode] nvarchar(50) NOT NULL,
    [Color] nvarchar(50) NULL,
    [SuperTermID] uniqueidentifier NULL,
    [BeginDate] nvarchar(50) NULL,
    [EndDate] nvarchar(50) NULL,
    [AsOfDate] nvarchar(50) NULL,
    [SinceDate] nvarchar(50) NULL,
    [DiffDays] int NULL,
    [DiffMonths] int NULL,
    [DiffYears] int NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ChartDateRange] PRIMARY KEY ([ChartDateRangeID])
);
GO

CREATE TABLE [dbo].[tw_ClassOf] (
    [ClassOfID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Description] nvarchar(1000) NOT NULL,
    [GraduationDate] varchar(50) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ClassOf] PRIMARY KEY ([ClassOfID])
);
GO

CREATE TABLE [dbo].[tw_ClientData] (
    [ClientDataID] uniqueidentifier NOT NULL,
    [ClientID] uniqueidentifier NOT NULL,
    [Name] nvarchar(150) NOT NULL,
    [DefaultEventAlarmGroupID] uniqueidentifier NOT NULL,
    [DefaultTaskAlarmGroupID] uniqueidentifier NOT NULL,
    [LicenseKey] nvarchar(200) NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ClientData] PRIMARY KEY ([ClientDataID])
);
GO

CREATE TABLE [dbo].[tw_ClientTypeMap] (
    [ClientTypeMapID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [UniqueCode] nvarchar(100) NOT NULL,
    [ClassName] nvarchar(100) NOT NULL,
    [ValueID] uniqueidentifier NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ClientTypeMap] PRIMARY KEY ([ClientTypeMapID])
);
GO

CREATE TABLE [dbo].[tw_CollegeAdmissionExam] (
    [CollegeAdmissionExamID] uniqueidentifier NOT NULL,
    [StudentID] uniqueidentifier NOT NULL,
    [TestName] nvarchar(100) NOT NULL,
    [SubTestName] nvarchar(100) NULL,
    [TestDate] nvarchar(50) NOT NULL,
    [Score] nvarchar(50) NOT NULL,
    [Note] nvarchar(100) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_CollegeAdmissionExam] PRIMARY KEY ([CollegeAdmissionExamID])
);
GO

CREATE TABLE [dbo].[tw_Company] (
    [CompanyID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Website] nvarchar(255) NULL,
    [DoNotSolicit] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_Company] PRIMARY KEY ([CompanyID])
);
GO

CREATE TABLE [dbo].[tw_ConfirmationEmailTemplate] (
    [ConfirmationEmailTemplateID] uniqueidentifier NOT NULL,
    [DatasourceID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Subject] nvarchar(200) NOT NULL,
    [TemplateText] nvarchar(max) NOT NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ConfirmationEmailTemplate] PRIMARY KEY ([ConfirmationEmailTemplateID])
);
GO

CREATE TABLE [dbo].[tw_Contact] (
    [ContactID] uniqueidentifier NOT NULL,
    [ParentID] uniqueidentifier NOT NULL,
    [ParentSystemClassID] int NOT NULL,
    [PersonID] uniqueidentifier NULL,
    [FirstName] nvarchar(100) NOT NULL,
    [LastName] nvarchar(100) NOT NULL,
    [RelationType] nvarchar(100) NULL,
    [HomePhoneNumber] nvarchar(50) NULL,
    [CellPhoneNumber] nvarchar(50) NULL,
    [WorkPhoneNumber] nvarchar(50) NULL,
    [LinkPrimaryPhoneNumber] bit NULL,
    [EmailAddress] nvarchar(255) NULL,
    [SecondaryEmailAddress] nvarchar(255) NULL,
    [LinkPrimaryEmailAddress] bit NULL,
    [AddressLine1] nvarchar(100) NULL,
    [AddressLine2] nvarchar(50) NULL,
    [City] nvarchar(50) NULL,
    [Region] nvarchar(50) NULL,
    [PostalCode] nvarchar(50) NULL,
    [CountryCode] nvarchar(50) NULL,
    [Note] nvarchar(max) NULL,
    [IsEmergency] bit NOT NULL,
    [CanPickup] bit NOT NULL,
    [Order] int NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_Contact] PRIMARY KEY ([ContactID])
);
GO

CREATE TABLE [dbo].[tw_ContactType] (
    [ContactTypeID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Description] nvarchar(1000) NULL,
    [Default] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ContactType] PRIMARY KEY ([ContactTypeID])
);
GO

CREATE TABLE [dbo].[tw_CoreRequirement] (
    [CoreRequirementID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [DisplayTitle] nvarchar(100) NOT NULL,
    [Order] int NOT NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_CoreRequirement] PRIMARY KEY ([CoreRequirementID])
);
GO

CREATE TABLE [dbo].[tw_CoreRequirementArea] (
    [CoreRequirementAreaID] uniqueidentifier NOT NULL,
    [CoreRequirementJoinID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [CreditsRequired] decimal(9,4) NOT NULL,
    [Order] int NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_CoreRequirementArea] PRIMARY KEY ([CoreRequirementAreaID])
);
GO

CREATE TABLE [dbo].[tw_CoreRequirementAreaJoinCourse] (
    [CoreRequirementAreaJoinCourseID] uniqueidentifier NOT NULL,
    [CoreRequirementAreaID] uniqueidentifier NOT NULL,
    [CourseID] uniqueidentifier NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_CoreRequirementAreaJoinCourse] PRIMARY KEY ([CoreRequirementAreaJoinCourseID])
);
GO

CREATE TABLE [dbo].[tw_CoreRequirementAreaJoinCourseTemplate] (
    [CoreRequirementAreaJoinCourseTemplateID] uniqueidentifier NOT NULL,
    [CoreRequirementAreaID] uniqueidentifier NOT NULL,
    [CourseTemplateID] uniqueidentifier NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_CoreRequirementAreaJoinCourseTemplate] PRIMARY KEY ([CoreRequirementAreaJoinCourseTemplateID])
);
GO

CREATE TABLE [dbo].[tw_CoreRequirementAreaJoinOutsideCourse] (
    [CoreRequirementAreaJoinOutsideCourseID] uniqueidentifier NOT NULL,
    [CoreRequirementAreaID] uniqueidentifier NOT NULL,
    [OutsideAssessmentID] uniqueidentifier NOT NULL,
    [CreditsWorth] decimal(9,4) NOT NULL,
    [TermAbbreviation] nvarchar(25) NOT NULL,
    [TermNumber] int NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_CoreRequirementAreaJoinOutsideCourse] PRIMARY KEY ([CoreRequirementAreaJoinOutsideCourseID])
);
GO

CREATE TABLE [dbo].[tw_CoreRequirementJoin] (
    [CoreRequirementJoinID] uniqueidentifier NOT NULL,
    [CoreRequirementID] uniqueidentifier NOT NULL,
    [CaptureType] nvarchar(50) NOT NULL,
    [ProgramID] uniqueidentifier NULL,
    [ProgramGroupID] uniqueidentifier NULL,
    [Order] int NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_CoreRequirementJoin] PRIMARY KEY ([CoreRequirementJoinID])
);
GO

CREATE TABLE [dbo].[tw_Course] (
    [CourseID] uniqueidentifier NOT NULL,
    [CourseTemplateID] uniqueidentifier NULL,
    [TermID] uniqueidentifier NULL,
    [ProgramGroupID] uniqueidentifier NULL,
    [Title] nvarchar(100) NOT NULL,
    [Description] nvarchar(max) NULL,
    [DepartmentID] uniqueidentifier NULL,
    [CourseNumber] nvarchar(50) NULL,
    [Credits] money NOT NULL,
    [AutoRegister] bit NOT NULL,
    [OnTranscript] bit NOT NULL,
    [InGPA] bit NOT NULL,
    [IsHonors] bit NOT NULL,
    [OnReport] bit NOT NULL,
    [IgnoreOnSchedules] bit NOT NULL,
    [HideGradebook] bit NOT NULL,
    [HoursOfInstruction] decimal(9,4) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [InCollegeAdmissionGPA] bit NOT NULL,
    [MasterCourseID] uniqueidentifier NULL,
    [AssessmentEntryType] nvarchar(50) NOT NULL,
    [IsBlock] bit NOT NULL,
    [BlockBeginDate] nvarchar(20) NULL,
    [BlockEndDate] nvarchar(20) NULL,
    [AssessmentGroupID] uniqueidentifier NULL,
    [IsWeighted] bit NOT NULL,
    [IsCollegePrep] bit NOT NULL,
    [CourseProgramOfStudyID] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_Course] PRIMARY KEY ([CourseID])
);
GO

CREATE TABLE [dbo].[tw_CourseJoinAssessmentPeriod] (
    [CourseJoinAssessmentPeriodID] uniqueidentifier NOT NULL,
    [AssessmentPeriodID] uniqueidentifier NOT NULL,
    [CourseID] uniqueidentifier NOT NULL,
    [ReleaseToParents] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [HideNarrative] bit NOT NULL,
    [WeightPercentageOverride] int NULL,
    [ExcludeFromWeightingOverride] bit NULL,
    CONSTRAINT [PK_tw_CourseJoinAssessmentPeriod] PRIMARY KEY ([CourseJoinAssessmentPeriodID])
);
GO

CREATE TABLE [dbo].[tw_CourseJoinPerson] (
    [CourseJoinPersonID] uniqueidentifier NOT NULL,
    [CourseID] uniqueidentifier NOT NULL,
    [PersonID] uniqueidentifier NOT NULL,
    [ApplicationRoleTypeID] uniqueidentifier NOT NULL,
    [Active] bit NOT NULL,
    [ViewReports] bit NOT NULL,
    [EditReports] bit NOT NULL,
    [CanEmailStudents] bit NOT NULL,
    [CanEmailParents] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_CourseJoinPerson] PRIMARY KEY ([CourseJoinPersonID])
);
GO

CREATE TABLE [dbo].[tw_CourseJoinTeacher] (
    [CourseJoinTeacherID] uniqueidentifier NOT NULL,
    [CourseID] uniqueidentifier NOT NULL,
    [TeacherID] uniqueidentifier NOT NULL,
    [ApplicationRoleTypeID] uniqueidentifier NOT NULL,
    [Default] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_CourseJoinTeacher] PRIMARY KEY ([CourseJoinTeacherID])
);
GO

CREATE TABLE [dbo].[tw_CourseProgramOfStudy] (
    [CourseProgramOfStudyID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Code] nvarchar(10) NOT NULL,
    [Default] bit NOT NULL,
    [Order] int NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_CourseProgramOfStudy] PRIMARY KEY ([CourseProgramOfStudyID])
);
GO

CREATE TABLE [dbo].[tw_CourseTemplate] (
    [CourseTemplateID] uniqueidentifier NOT NULL,
    [ProgramGroupID] uniqueidentifier NULL,
    [Title] nvarchar(100) NOT NULL,
    [Description] nvarchar(max) NOT NULL,
    [DepartmentID] uniqueidentifier NULL,
    [DefaultCourseNumber] varchar(50) NOT NULL,
    [Credits] decimal(9,4) NOT NULL,
    [AutoRegister] bit NOT NULL,
    [OnTranscript] bit NOT NULL,
    [InGPA] bit NOT NULL,
    [IsHonors] bit NOT NULL,
    [OnReport] bit NOT NULL,
    [HoursOfInstruction] decimal(9,2) NULL,
    [HideGradebook] bit NOT NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [InCollegeAdmissionGPA] bit NOT NULL,
    [MasterCourseID] uniqueidentifier NULL,
    [AssessmentEntryType] nvarchar(50) NOT NULL,
    [AssessmentGroupID] uniqueidentifier NULL,
    [IsWeighted] bit NOT NULL,
    [IsCollegePrep] bit NOT NULL,
    [CourseProgramOfStudyID] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_CourseTemplate] PRIMARY KEY ([CourseTemplateID])
);
GO

CREATE TABLE [dbo].[tw_CourseTemplateJoinTeacher] (
    [CourseTemplateJoinTeacherID] uniqueidentifier NOT NULL,
    [CourseTemplateID] uniqueidentifier NOT NULL,
    [TeacherID] uniqueidentifier NOT NULL,
    [ApplicationRoleTypeID] uniqueidentifier NOT NULL,
    [Default] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_CourseTemplateJoinTeacher] PRIMARY KEY ([CourseTemplateJoinTeacherID])
);
GO

CREATE TABLE [dbo].[tw_CreditType] (
    [CreditTypeID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [EarnCredit] bit NOT NULL,
    [InGPA] bit NOT NULL,
    [Default] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [InCollegeAdmissionGPA] bit NOT NULL,
    CONSTRAINT [PK_tw_CreditType] PRIMARY KEY ([CreditTypeID])
);
GO

CREATE TABLE [dbo].[tw_Curricula] (
    [CurriculaID] uniqueidentifier NOT NULL,
    [ProgramID] uniqueidentifier NOT NULL,
    [Title] nvarchar(max) NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_Curricula] PRIMARY KEY ([CurriculaID])
);
GO

CREATE TABLE [dbo].[tw_CurriculaJoinCourseTemplate] (
    [CurriculaJoinCourseTemplateID] uniqueidentifier NOT NULL,
    [CurriculaID] uniqueidentifier NOT NULL,
    [CourseTemplateID] uniqueidentifier NOT NULL,
    [CreditTypeID] uniqueidentifier NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_CurriculaJoinCourseTemplate] PRIMARY KEY ([CurriculaJoinCourseTemplateID])
);
GO

CREATE TABLE [dbo].[tw_DeclinedPayment] (
    [DeclinedPaymentID] uniqueidentifier NOT NULL,
    [ParentID] uniqueidentifier NOT NULL,
    [ParentSystemClassID] int NOT NULL,
    [Amount] money NOT NULL,
    [PaymentDate] nvarchar(50) NOT NULL,
    [PaymentType] nvarchar(50) NOT NULL,
    [PaymentDescription] nvarchar(1000) NOT NULL,
    [DeclinedNotes] nvarchar(1000) NOT NULL,
    [Resolved] bit NOT NULL,
    [TransactionId] nvarchar(50) NOT NULL,
    [PaymentID] uniqueidentifier NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_DeclinedPayment] PRIMARY KEY ([DeclinedPaymentID])
);
GO

CREATE TABLE [dbo].[tw_DegreeType] (
    [DegreeTypeID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Default] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_DegreeType] PRIMARY KEY ([DegreeTypeID])
);
GO

CREATE TABLE [dbo].[tw_Department] (
    [DepartmentID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Description] nvarchar(1000) NULL,
    [IsAcademic] bit NOT NULL,
    [Order] int NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_Department] PRIMARY KEY ([DepartmentID])
);
GO

CREATE TABLE [dbo].[tw_DepartmentJoinPerson] (
    [DepartmentJoinPersonID] uniqueidentifier NOT NULL,
    [DepartmentID] uniqueidentifier NOT NULL,
    [PersonID] uniqueidentifier NOT NULL,
    [ApplicationRoleTypeID] uniqueidentifier NOT NULL,
    [Default] bit NOT NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_DepartmentJoinPerson] PRIMARY KEY ([DepartmentJoinPersonID])
);
GO

CREATE TABLE [dbo].[tw_DiplomaType] (
    [DiplomaTypeID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Code] nvarchar(10) NOT NULL,
    [Default] bit NOT NULL,
    [Order] int NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_DiplomaType] PRIMARY KEY ([DiplomaTypeID])
);
GO

CREATE TABLE [dbo].[tw_DistributionList] (
    [DistributionListID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_DistributionList] PRIMARY KEY ([DistributionListID])
);
GO

CREATE TABLE [dbo].[tw_DistributionListJoinUser] (
    [DistributionListJoinUserID] uniqueidentifier NOT NULL,
    [DistributionListID] uniqueidentifier NOT NULL,
    [UserID] uniqueidentifier NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_DistributionListJoinUser] PRIMARY KEY ([DistributionListJoinUserID])
);
GO

CREATE TABLE [dbo].[tw_Document] (
    [DocumentID] uniqueidentifier NOT NULL,
    [DocumentTypeID] uniqueidentifier NOT NULL,
    [OwnerUserID] uniqueidentifier NULL,
    [Title] nvarchar(1024) NOT NULL,
    [Filename] nvarchar(255) NOT NULL,
    [Extension] nvarchar(50) NOT NULL,
    [Path] nvarchar(1024) NULL,
    [IsPublic] bit NOT NULL,
    [PublicCode] nvarchar(50) NULL,
    [Internal] bit NOT NULL,
    [Private] bit NOT NULL,
    [OwnerOnly] bit NOT NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [DocumentTemplateID] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_Document] PRIMARY KEY ([DocumentID])
);
GO

CREATE TABLE [dbo].[tw_DocumentAccessLog] (
    [DocumentAccessLogID] uniqueidentifier NOT NULL,
    [DocumentID] uniqueidentifier NOT NULL,
    [Version] int NOT NULL,
    [AccessDate] datetime NOT NULL,
    [UserID] uniqueidentifier NULL,
    [IPAddress] nvarchar(50) NULL,
    CONSTRAINT [PK_tw_DocumentAccessLog] PRIMARY KEY ([DocumentAccessLogID])
);
GO

CREATE TABLE [dbo].[tw_DocumentJoin] (
    [DocumentJoinID] uniqueidentifier NOT NULL,
    [DocumentID] uniqueidentifier NOT NULL,
    [ParentID] uniqueidentifier NOT NULL,
    [ParentSystemClassID] int NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_DocumentJoin] PRIMARY KEY ([DocumentJoinID])
);
GO

CREATE TABLE [dbo].[tw_DocumentMetaData] (
    [DocumentMetaDataID] uniqueidentifier NOT NULL,
    [Key] nvarchar(255) NOT NULL,
    [Value] nvarchar(max) NOT NULL,
    [DocumentID] uniqueidentifier NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_DocumentMetaData] PRIMARY KEY ([DocumentMetaDataID])
);
GO

CREATE TABLE [dbo].[tw_DocumentTemplate] (
    [DocumentTemplateID] uniqueidentifier NOT NULL,
    [DocumentTypeID] uniqueidentifier NOT NULL,
    [UploadPrompt] nvarchar(500) NULL,
    [DefaultTitle] nvarchar(1024) NOT NULL,
    [TitleIsEditable] bit NOT NULL,
    [FilenameOverride] nvarchar(100) NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_DocumentTemplate] PRIMARY KEY ([DocumentTemplateID])
);
GO

CREATE TABLE [dbo].[tw_DocumentTemplateJoin] (
    [DocumentTemplateJoinID] uniqueidentifier NOT NULL,
    [DocumentTemplateID] uniqueidentifier NOT NULL,
    [ParentID] uniqueidentifier NOT NULL,
    [ParentSystemClassID] int NOT NULL,
    [Internal] bit NOT NULL,
    [IsRequired] bit NOT NULL,
    [Order] int NOT NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_DocumentTemplateJoin] PRIMARY KEY ([DocumentTemplateJoinID])
);
GO

CREATE TABLE [dbo].[tw_DocumentType] (
    [DocumentTypeID] uniqueidentifier NOT NULL,
    [Title] nvarchar(50) NOT NULL,
    [Code] nvarchar(255) NULL,
    [SetPublic] bit NULL,
    [SetPrivate] bit NULL,
    [SetInternal] bit NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_DocumentType] PRIMARY KEY ([DocumentTypeID])
);
GO

CREATE TABLE [dbo].[tw_DocumentVersion] (
    [DocumentVersionID] uniqueidentifier NOT NULL,
    [DocumentID] uniqueidentifier NOT NULL,
    [Version] int NOT NULL,
    [DocumentData] varbinary(max) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_DocumentVersion] PRIMARY KEY ([DocumentVersionID])
);
GO

CREATE TABLE [dbo].[tw_Donation] (
    [DonationID] uniqueidentifier NOT NULL,
    [DonationTemplateID] uniqueidentifier NULL,
    [DonationType] varchar(50) NOT NULL,
    [ParentID] uniqueidentifier NOT NULL,
    [ParentSystemClassID] int NOT NULL,
    [DonorProfileID] uniqueidentifier NOT NULL,
    [DonationCampaignID] uniqueidentifier NULL,
    [FundID] uniqueidentifier NULL,
    [DonationAppealID] uniqueidentifier NULL,
    [SolicitorPersonID] uniqueidentifier NULL,
    [DonatedOn] varchar(50) NOT NULL,
    [Amount] money NOT NULL,
    [Note] nvarchar(1000) NULL,
    [DonorsNote] nvarchar(1000) NULL,
    [PersonalizedNote] nvarchar(1000) NULL,
    [GivingName] nvarchar(200) NOT NULL,
    [SendInitialThankYou] bit NOT NULL,
    [InitialThankYouID] uniqueidentifier NULL,
    [SendYearEndThankYou] bit NOT NULL,
    [YearEndThankYouID] uniqueidentifier NULL,
    [SendPledgeCompleteThankYou] bit NOT NULL,
    [PledgeCompleteThankYouID] uniqueidentifier NULL,
    [InHonorOf] nvarchar(200) NULL,
    [InMemoryOf] nvarchar(200) NULL,
    [MetaDataGroupID] uniqueidentifier NULL,
    [InvoiceID] uniqueidentifier NULL,
    [InKind] bit NOT NULL,
    [DonationTemplateGivingLevelID] uniqueidentifier NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [Renewable] bit NOT NULL,
    [RenewedFromDonationID] uniqueidentifier NULL,
    [DonationRecurTemplateID] uniqueidentifier NULL,
    [TransactionId] nvarchar(50) NULL,
    [Anonymous] bit NOT NULL,
    [GiftMatchingName] nvarchar(100) NULL,
    [MatchingGiftDonationID] uniqueidentifier NULL,
    [SendRecurringGiftThankYou] bit NOT NULL,
    [RecurringGiftThankYouID] uniqueidentifier NULL,
    [DaysOfMonth] nvarchar(50) NULL,
    [PledgeEveryCount] int NULL,
    [PledgeEveryInterval] nvarchar(50) NULL,
    [PledgeForCount] int NULL,
    [PledgeForInterval] nvarchar(50) NULL,
    [InKindDescription] nvarchar(200) NULL,
    [InKindPerceivedValue] money NULL,
    [InKindFairMarketValue] money NULL,
    [OnlinePaymentType] nvarchar(50) NULL,
    [eCheckNameOnAccount] nvarchar(100) NULL,
    [eCheckTypeOfAccount] nvarchar(50) NULL,
    [CreditCardNameOnCard] nvarchar(100) NULL,
    [CreditCardLastFour] nvarchar(50) NULL,
    [ValueReceived] money NULL,
    [ValueReceivedDate] datetime NULL,
    [ValueReceivedDescription] nvarchar(max) NULL,
    [TrackingData] nvarchar(max) NULL,
    CONSTRAINT [PK_tw_Donation] PRIMARY KEY ([DonationID])
);
GO

CREATE TABLE [dbo].[tw_DonationAppeal] (
    [DonationAppealID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Code] nvarchar(50) NULL,
    [GoalAmount] money NOT NULL,
    [Active] bit NOT NULL,
    [IsPublic] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [DonationCampaignID] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_DonationAppeal] PRIMARY KEY ([DonationAppealID])
);
GO

CREATE TABLE [dbo].[tw_DonationCampaign] (
    [DonationCampaignID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Code] nvarchar(50) NULL,
    [BeginDate] nvarchar(max) NOT NULL,
    [EndDate] nvarchar(max) NOT NULL,
    [GoalAmount] money NOT NULL,
    [Active] bit NOT NULL,
    [IsPublic] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_DonationCampaign] PRIMARY KEY ([DonationCampaignID])
);
GO

CREATE TABLE [dbo].[tw_DonationPledgeLog] (
    [DonationPledgeLogID] uniqueidentifier NOT NULL,
    [DonationID] uniqueidentifier NOT NULL,
    [LogDate] nvarchar(50) NOT NULL,
    [Message] nvarchar(max) NOT NULL,
    [OldAmount] money NULL,
    [NewAmount] money NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_DonationPledgeLog] PRIMARY KEY ([DonationPledgeLogID])
);
GO

CREATE TABLE [dbo].[tw_DonationRecurTemplate] (
    [DonationRecurTemplateID] uniqueidentifier NOT NULL,
    [DonationTemplateID] uniqueidentifier NULL,
    [ParentID] uniqueidentifier NOT NULL,
    [ParentSystemClassID] int NOT NULL,
    [DonorProfileID] uniqueidentifier NOT NULL,
    [DonationCampaignID] uniqueidentifier NULL,
    [FundID] uniqueidentifier NULL,
    [DonationAppealID] uniqueidentifier NULL,
    [SolicitorPersonID] uniqueidentifier NULL,
    [StartDate] nvarchar(50) NOT NULL,
    [Amount] money NOT NULL,
    [RecurType] nvarchar(50) NOT NULL,
    [DaysOfMonth] nvarchar(100) NULL,
    [RecurEveryInterval] nvarchar(50) NULL,
    [RecurEveryCount] int NULL,
    [TotalOccurrences] int NULL,
    [Note] nvarchar(1000) NULL,
    [DonorsNote] nvarchar(1000) NULL,
    [PersonalizedNote] nvarchar(1000) NULL,
    [GivingName] nvarchar(200) NOT NULL,
    [InHonorOf] nvarchar(200) NULL,
    [InMemoryOf] nvarchar(200) NULL,
    [MetaDataGroupID] uniqueidentifier NULL,
    [LastFourOnCard] nvarchar(50) NULL,
    [NameOnCard] nvarchar(100) NULL,
    [NameOnAccount] nvarchar(100) NULL,
    [TypeOfAccount] nvarchar(100) NULL,
    [BankName] nvarchar(100) NULL,
    [CanceledDate] nvarchar(50) NULL,
    [InsufficientFundsDate] nvarchar(50) NULL,
    [ExpiredDate] nvarchar(50) NULL,
    [OfflinePayments] bit NOT NULL,
    [OfflinePaymentInfo] nvarchar(max) NULL,
    [CalculatedNextRecurDate] nvarchar(50) NULL,
    [AutomaticExternalPayments] bit NOT NULL,
    [DonateAnonymously] bit NOT NULL,
    [GiftMatchingName] nvarchar(100) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [TrackingData] nvarchar(max) NULL,
    CONSTRAINT [PK_tw_DonationRecurTemplate] PRIMARY KEY ([DonationRecurTemplateID])
);
GO

CREATE TABLE [dbo].[tw_DonationRecurTemplateSchedule] (
    [DonationRecurTemplateScheduleID] uniqueidentifier NOT NULL,
    [DonationRecurTemplateID] uniqueidentifier NOT NULL,
    [ScheduleDate] nvarchar(50) NOT NULL,
    [DonationID] uniqueidentifier NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_DonationRecurTemplateSchedule] PRIMARY KEY ([DonationRecurTemplateScheduleID])
);
GO

CREATE TABLE [dbo].[tw_DonationTemplate] (
    [DonationTemplateID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Description] nvarchar(1000) NULL,
    [DonationCampaignID] uniqueidentifier NULL,
    [FundID] uniqueidentifier NULL,
    [DonationAppealID] uniqueidentifier NULL,
    [OneTimeGiftSuccessTemplateID] uniqueidentifier NULL,
    [PledgeSuccessTemplateID] uniqueidentifier NULL,
    [RecurGiftSuccessTemplateID] uniqueidentifier NULL,
    [PaymentMadeAgainstPledgeSuccessTemplateID] uniqueidentifier NULL,
    [OneTimeGiftConfirmationEmailTemplateID] uniqueidentifier NULL,
    [PledgeCreatedConfirmationEmailTemplateID] uniqueidentifier NULL,
    [PledgePaymentMadeConfirmationEmailTemplateID] uniqueidentifier NULL,
    [RecurGiftCreatedConfirmationEmailTemplateID] uniqueidentifier NULL,
    [RecurGiftPaymentMadeConfirmationEmailTemplateID] uniqueidentifier NULL,
    [MetaDataGroupID] uniqueidentifier NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_DonationTemplate] PRIMARY KEY ([DonationTemplateID])
);
GO

CREATE TABLE [dbo].[tw_DonationTemplateGivingLevel] (
    [DonationTemplateGivingLevelID] uniqueidentifier NOT NULL,
    [DonationTemplateID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Description] nvarchar(max) NULL,
    [Reward] nvarchar(100) NULL,
    [Order] int NOT NULL,
    [Default] bit NOT NULL,
    [Amount] money NOT NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_DonationTemplateGivingLevel] PRIMARY KEY ([DonationTemplateGivingLevelID])
);
GO

CREATE TABLE [dbo].[tw_DonorGivingLevel] (
    [DonorGivingLevelID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Amount] money NOT NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_DonorGivingLevel] PRIMARY KEY ([DonorGivingLevelID])
);
GO

CREATE TABLE [dbo].[tw_DonorProfile] (
    [DonorProfileID] uniqueidentifier NOT NULL,
    [CalculatedGivingName] nvarchar(255) NOT NULL,
    [CalculatedGreeting] nvarchar(255) NULL,
    [OverrideAddressID] uniqueidentifier NULL,
    [OverrideEmailAddressID] uniqueidentifier NULL,
    [OverridePhoneNumberID] uniqueidentifier NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [GivingNameOverride] nvarchar(255) NULL,
    [GreetingOverride] nvarchar(255) NULL,
    [DonateAnonymously] bit NOT NULL,
    CONSTRAINT [PK_tw_DonorProfile] PRIMARY KEY ([DonorProfileID])
);
GO

CREATE TABLE [dbo].[tw_DonorProfileJoin] (
    [DonorProfileJoinID] uniqueidentifier NOT NULL,
    [DonorProfileID] uniqueidentifier NOT NULL,
    [ParentID] uniqueidentifier NOT NULL,
    [ParentSystemClassID] int NOT NULL,
    [ApplicationRoleTypeID] uniqueidentifier NOT NULL,
    [ReceiveCommunication] bit NOT NULL,
    [Default] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_DonorProfileJoin] PRIMARY KEY ([DonorProfileJoinID])
);
GO

CREATE TABLE [dbo].[tw_Email] (
    [EmailID] uniqueidentifier NOT NULL,
    [ParentID] uniqueidentifier NOT NULL,
    [ParentSystemClassID] int NOT NULL,
    [CommunicationLogID] uniqueidentifier NULL,
    [TemplateID] uniqueidentifier NULL,
    [EmailAccountID] uniqueidentifier NULL,
    [SentOn] datetime NULL,
    [LastRetryOn] datetime NULL,
    [Subject] nvarchar(100) NOT NULL,
    [FromEmailAddress] nvarchar(255) NOT NULL,
    [ToEmailAddresses] nvarchar(max) NOT NULL,
    [CC] nvarchar(max) NULL,
    [BCC] nvarchar(max) NULL,
    [IsHtml] bit NOT NULL,
    [Body] nvarchar(max) NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_Email] PRIMARY KEY ([EmailID])
);
GO

CREATE TABLE [dbo].[tw_EmailAccount] (
    [EmailAccountID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [OutgoingType] varchar(10) NOT NULL,
    [OutgoingMailServer] nvarchar(255) NOT NULL,
    [OutgoingUseSSL] bit NOT NULL,
    [OutgoingPort] int NULL,
    [IncomingType] varchar(10) NOT NULL,
    [IncomingMailServer] nvarchar(255) NOT NULL,
    [IncomingUseSSL] bit NOT NULL,
    [IncomingPort] int NULL,
    [Username] nvarchar(255) NOT NULL,
    [Password] nvarchar(255) NOT NULL,
    [FromEmailAddress] nvarchar(255) NOT NULL,
    [DisplayName] nvarchar(100) NULL,
    [MaxRecipients] int NOT NULL,
    [BccOnSend] nvarchar(255) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [EmailSignatureID] uniqueidentifier NULL,
    [IsEnabled] bit NOT NULL,
    CONSTRAINT [PK_tw_EmailAccount] PRIMARY KEY ([EmailAccountID])
);
GO

CREATE TABLE [dbo].[tw_EmailAddress] (
    [EmailAddressID] uniqueidentifier NOT NULL,
    [ParentID] uniqueidentifier NOT NULL,
    [ParentSystemClassID] int NOT NULL,
    [Email] nvarchar(255) NOT NULL,
    [Default] bit NOT NULL,
    [EmailTypeID] uniqueidentifier NOT NULL,
    [IsEmergency] bit NOT NULL,
    [DoNotPublish] bit NOT NULL,
    [DoNotEmail] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [OldEmailAddressID] uniqueidentifier NOT NULL,
    CONSTRAINT [PK_tw_EmailAddress] PRIMARY KEY ([EmailAddressID])
);
GO

CREATE TABLE [dbo].[tw_EmailSignature] (
    [EmailSignatureID] uniqueidentifier NOT NULL,
    [Title] nvarchar(150) NOT NULL,
    [SignatureHTML] nvarchar(max) NOT NULL,
    [OwnerUserID] uniqueidentifier NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_EmailSignature] PRIMARY KEY ([EmailSignatureID])
);
GO

CREATE TABLE [dbo].[tw_EmailType] (
    [EmailTypeID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Default] bit NOT NULL,
    [IsPublic] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_EmailType] PRIMARY KEY ([EmailTypeID])
);
GO

CREATE TABLE [dbo].[tw_Employee] (
    [EmployeeID] uniqueidentifier NOT NULL,
    [PersonID] uniqueidentifier NOT NULL,
    [EmailAddressID] uniqueidentifier NULL,
    [Title] nvarchar(50) NULL,
    [Position] nvarchar(50) NULL,
    [ApplicationRoleTypeID] uniqueidentifier NOT NULL,
    [EmployeeIdentification] nvarchar(50) NULL,
    [ShowInDirectory] bit NOT NULL,
    [StartDate] datetime NULL,
    [LeftDate] datetime NULL,
    [LeftReason] nvarchar(1000) NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_Employee] PRIMARY KEY ([EmployeeID])
);
GO

CREATE TABLE [dbo].[tw_Enrollment] (
    [EnrollmentID] uniqueidentifier NOT NULL,
    [AdmissionID] uniqueidentifier NOT NULL,
    [TermJoinProgramID] uniqueidentifier NOT NULL,
    [CreditTypeID] uniqueidentifier NOT NULL,
    [SchoolDistrictID] uniqueidentifier NULL,
    [LeadID] uniqueidentifier NULL,
    [EnrollmentDate] nvarchar(max) NOT NULL,
    [AutoRegister] bit NOT NULL,
    [TranscriptNotes] nvarchar(4000) NULL,
    [AttendanceNotes] nvarchar(4000) NULL,
    [GeneratedAttendanceNotes] nvarchar(4000) NULL,
    [CanLeaveCampus] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [CommunityServiceHours] decimal(9,4) NULL,
    [AttendanceTableCSV] nvarchar(max) NULL,
    CONSTRAINT [PK_tw_Enrollment] PRIMARY KEY ([EnrollmentID])
);
GO

CREATE TABLE [dbo].[tw_EvaluationMatrix] (
    [EvaluationMatrixID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [DisplayTitle] nvarchar(100) NOT NULL,
    [PublicDescription] nvarchar(max) NULL,
    [EvaluationMatrixScaleID] uniqueidentifier NULL,
    [Active] bit NOT NULL,
    [HideKeyOnReport] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [HideKeyOnPortal] bit NOT NULL,
    [DoNotShowScale] bit NOT NULL,
    [IsForDisplayOnly] bit NOT NULL,
    CONSTRAINT [PK_tw_EvaluationMatrix] PRIMARY KEY ([EvaluationMatrixID])
);
GO

CREATE TABLE [dbo].[tw_EvaluationMatrixItem] (
    [EvaluationMatrixItemID] uniqueidentifier NOT NULL,
    [EvaluationMatrixID] uniqueidentifier NOT NULL,
    [ParentEvaluationMatrixItemID] uniqueidentifier NULL,
    [Title] nvarchar(500) NOT NULL,
    [Description] nvarchar(max) NULL,
    [UseScale] bit NOT NULL,
    [UseDescription] bit NOT NULL,
    [Order] int NOT NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [UseNarrative] bit NOT NULL,
    CONSTRAINT [PK_tw_EvaluationMatrixItem] PRIMARY KEY ([EvaluationMatrixItemID])
);
GO

CREATE TABLE [dbo].[tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod] (
    [EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodID] uniqueidentifier NOT NULL,
    [RegistrationJoinAssessmentPeriodID] uniqueidentifier NOT NULL,
    [EvaluationMatrixItemID] uniqueidentifier NOT NULL,
    [EvaluationMatrixScaleItemID] uniqueidentifier NULL,
    [Description] nvarchar(max) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod] PRIMARY KEY ([EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodID])
);
GO

CREATE TABLE [dbo].[tw_EvaluationMatrixJoin] (
    [EvaluationMatrixJoinID] uniqueidentifier NOT NULL,
    [EvaluationMatrixID] uniqueidentifier NOT NULL,
    [ParentID] uniqueidentifier NOT NULL,
    [ParentSystemClassID] int NOT NULL,
    [Order] int NOT NULL,
    [Active] bit NOT NULL,
    [ShowComparisonMatrix] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [PublicDescription] nvarchar(max) NULL,
    CONSTRAINT [PK_tw_EvaluationMatrixJoin] PRIMARY KEY ([EvaluationMatrixJoinID])
);
GO

CREATE TABLE [dbo].[tw_EvaluationMatrixScale] (
    [EvaluationMatrixScaleID] uniqueidentifier NOT NULL,
    [Title] nvarchar(500) NOT NULL,
    [Description] nvarchar(max) NULL,
    [Order] int NOT NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [HideKeyOnReport] bit NOT NULL,
    [HideTitleOnReport] bit NOT NULL,
    CONSTRAINT [PK_tw_EvaluationMatrixScale] PRIMARY KEY ([EvaluationMatrixScaleID])
);
GO

CREATE TABLE [dbo].[tw_EvaluationMatrixScaleItem] (
    [EvaluationMatrixScaleItemID] uniqueidentifier NOT NULL,
    [EvaluationMatrixScaleID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [DisplayTitle] nvarchar(max) NULL,
    [Abbreviation] nvarchar(max) NULL,
    [Description] nvarchar(max) NULL,
    [Order] int NOT NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_EvaluationMatrixScaleItem] PRIMARY KEY ([EvaluationMatrixScaleItemID])
);
GO

CREATE TABLE [dbo].[tw_Event] (
    [EventID] uniqueidentifier NOT NULL,
    [ParentID] uniqueidentifier NULL,
    [ParentSystemClassID] int NULL,
    [Title] nvarchar(100) NOT NULL,
    [Description] nvarchar(max) NULL,
    [IsClosing] bit NOT NULL,
    [TemplateID] uniqueidentifier NULL,
    [ContentID] uniqueidentifier NULL,
    [Link] nvarchar(max) NULL,
    [ObserveClosings] bit NOT NULL,
    [Active] bit NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    CONSTRAINT [PK_tw_Event] PRIMARY KEY ([EventID])
);
GO

CREATE TABLE [dbo].[tw_ExportMap] (
    [ExportMapID] uniqueidentifier NOT NULL,
    [DatasourceID] uniqueidentifier NOT NULL,
    [SystemClassID] int NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [UserID] uniqueidentifier NULL,
    [IsPublic] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ExportMap] PRIMARY KEY ([ExportMapID])
);
GO

CREATE TABLE [dbo].[tw_ExportMapColumn] (
    [ExportMapColumnID] uniqueidentifier NOT NULL,
    [ExportMapID] uniqueidentifier NOT NULL,
    [SourceName] nvarchar(1000) NOT NULL,
    [TargetName] nvarchar(1000) NULL,
    [Order] int NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ExportMapColumn] PRIMARY KEY ([ExportMapColumnID])
);
GO

CREATE TABLE [dbo].[tw_ExtendedCareParticipant] (
    [ExtendedCareParticipantID] uniqueidentifier NOT NULL,
    [PersonID] uniqueidentifier NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [Active] bit NOT NULL,
    CONSTRAINT [PK_tw_ExtendedCareParticipant] PRIMARY KEY ([ExtendedCareParticipantID])
);
GO

CREATE TABLE [dbo].[tw_ExtendedCareParticipantJoinExtendedCareSession] (
    [ExtendedCareParticipantJoinExtendedCareSessionID] uniqueidentifier NOT NULL,
    [ExtendedCareParticipantID] uniqueidentifier NOT NULL,
    [ExtendedCareSessionID] uniqueidentifier NOT NULL,
    [PreferredExtendedCareSessionGroupID] uniqueidentifier NULL,
    [MultiPartFormInstanceID] uniqueidentifier NULL,
    [Notes] nvarchar(2000) NULL,
    [IsApproved] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ExtendedCareParticipantJoinExtendedCareSession] PRIMARY KEY ([ExtendedCareParticipantJoinExtendedCareSessionID])
);
GO

CREATE TABLE [dbo].[tw_ExtendedCareSession] (
    [ExtendedCareSessionID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Abbreviation] nvarchar(20) NOT NULL,
    [DescriptionSnippetID] uniqueidentifier NULL,
    [BeginDate] nvarchar(50) NOT NULL,
    [EndDate] nvarchar(50) NOT NULL,
    [SuperTermID] uniqueidentifier NULL,
    [SignupInstructionsSnippetID] uniqueidentifier NULL,
    [CancellationInstructionsSnippetID] uniqueidentifier NULL,
    [SignupsEnabled] bit NOT NULL,
    [AllowNonEnrolledStudents] bit NOT NULL,
    [AllowNotOnListCheckouts] bit NOT NULL,
    [MultiPartFormID] uniqueidentifier NULL,
    [AutoApproveSignups] bit NOT NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ExtendedCareSession] PRIMARY KEY ([ExtendedCareSessionID])
);
GO

CREATE TABLE [dbo].[tw_ExtendedCareSessionGroup] (
    [ExtendedCareSessionGroupID] uniqueidentifier NOT NULL,
    [ExtendedCareSessionID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [DefaultCapacity] int NOT NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ExtendedCareSessionGroup] PRIMARY KEY ([ExtendedCareSessionGroupID])
);
GO

CREATE TABLE [dbo].[tw_ExtendedCareSessionGroupJoinOccurrence] (
    [ExtendedCareSessionGroupJoinOccurrenceID] uniqueidentifier NOT NULL,
    [ExtendedCareSessionGroupID] uniqueidentifier NOT NULL,
    [OccurrenceID] uniqueidentifier NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ExtendedCareSessionGroupJoinOccurrence] PRIMARY KEY ([ExtendedCareSessionGroupJoinOccurrenceID])
);
GO

CREATE TABLE [dbo].[tw_ExtendedCareSessionJoinPerson] (
    [ExtendedCareSessionJoinPersonID] uniqueidentifier NOT NULL,
    [PersonID] uniqueidentifier NOT NULL,
    [ExtendedCareSessionID] uniqueidentifier NOT NULL,
    [ApplicationRoleTypeID] uniqueidentifier NOT NULL,
    [ExtendedCareSessionGroupID] uniqueidentifier NULL,
    [Order] int NOT NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ExtendedCareSessionJoinPerson] PRIMARY KEY ([ExtendedCareSessionJoinPersonID])
);
GO

CREATE TABLE [dbo].[tw_ExtendedCareSessionSignupConfig] (
    [ExtendedCareSessionSignupConfigID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Description] nvarchar(2000) NULL,
    [ExtendedCareSessionID] uniqueidentifier NOT NULL,
    [SignupModelCode] nvarchar(50) NOT NULL,
    [Order] int NOT NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ExtendedCareSessionSignupConfig] PRIMARY KEY ([ExtendedCareSessionSignupConfigID])
);
GO

CREATE TABLE [dbo].[tw_ExtendedCareSignup] (
    [ExtendedCareSignupID] uniqueidentifier NOT NULL,
    [ExtendedCareSessionID] uniqueidentifier NOT NULL,
    [ExtendedCareSessionGroupID] uniqueidentifier NULL,
    [ExtendedCareSessionSignupConfigID] uniqueidentifier NOT NULL,
    [ExtendedCareParticipantID] uniqueidentifier NOT NULL,
    [OccurrenceID] uniqueidentifier NOT NULL,
    [WaitlistOrder] int NULL,
    [AttendanceType] varchar(20) NULL,
    [CheckInDateTime] datetime NULL,
    [CheckOutDateTime] datetime NULL,
    [CheckedOutByParentID] uniqueidentifier NULL,
    [CheckedOutByParentSystemClassID] int NULL,
    [CheckedOutByName] nvarchar(150) NULL,
    [OptOutDateTime] datetime NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ExtendedCareSignup] PRIMARY KEY ([ExtendedCareSignupID])
);
GO

CREATE TABLE [dbo].[tw_ExternalCustomerProfile] (
    [ExternalCustomerProfileID] uniqueidentifier NOT NULL,
    [CustomerProfileID] nvarchar(max) NULL,
    [JalmeVoCustomerProfileID] nvarchar(max) NULL,
    [PersonID] uniqueidentifier NOT NULL,
    [ExternalSystemCode] nvarchar(max) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ExternalCustomerProfile] PRIMARY KEY ([ExternalCustomerProfileID])
);
GO

CREATE TABLE [dbo].[tw_ExternalPaymentBatch] (
    [ExternalPaymentBatchID] uniqueidentifier NOT NULL,
    [BatchIdentification] nvarchar(50) NOT NULL,
    [SettlementDateTime] datetime NOT NULL,
    [SettlementStatus] nvarchar(50) NOT NULL,
    [PaymentMethod] nvarchar(50) NULL,
    [Amount] money NOT NULL,
    [AmountType] nvarchar(100) NOT NULL,
    [Notes] nvarchar(255) NULL,
    [ExternalSystemCode] nvarchar(50) NOT NULL,
    [AmountAndCounts] nvarchar(max) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ExternalPaymentBatch] PRIMARY KEY ([ExternalPaymentBatchID])
);
GO

CREATE TABLE [dbo].[tw_ExternalPaymentProfile] (
    [ExternalPaymentProfileID] uniqueidentifier NOT NULL,
    [ExternalCustomerProfileID] uniqueidentifier NOT NULL,
    [PaymentProfileID] nvarchar(50) NOT NULL,
    [JalmeVoPaymentProfileID] nvarchar(50) NULL,
    [TypeOfPayment] nvarchar(50) NOT NULL,
    [Nickname] nvarchar(100) NULL,
    [QuickIdentifier] nvarchar(50) NULL,
    [Default] bit NOT NULL,
    [Active] bit NOT NULL,
    [IsBusiness] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [SubType] nvarchar(50) NOT NULL,
    [Shared] bit NOT NULL,
    [InvoiceContactInformationID] uniqueidentifier NULL,
    [ReplacedByExternalPaymentProfileID] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ExternalPaymentProfile] PRIMARY KEY ([ExternalPaymentProfileID])
);
GO

CREATE TABLE [dbo].[tw_ExternalPaymentProfileLog] (
    [ExternalPaymentProfileLogID] uniqueidentifier NOT NULL,
    [ExternalPaymentProfileID] uniqueidentifier NOT NULL,
    [Status] nvarchar(100) NOT NULL,
    [Error] bit NOT NULL,
    [TransactionDetailID] uniqueidentifier NULL,
    [LogDateTime] datetime NOT NULL,
    [DoNotReport] bit NOT NULL,
    [Notes] nvarchar(600) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ExternalPaymentProfileLog] PRIMARY KEY ([ExternalPaymentProfileLogID])
);
GO

CREATE TABLE [dbo].[tw_Family] (
    [FamilyID] uniqueidentifier NOT NULL,
    [FamilyNameCalculated] nvarchar(255) NOT NULL,
    [FamilyGreetingPrimaryCalculated] nvarchar(255) NOT NULL,
    [FamilyGreetingAllCalculated] nvarchar(255) NOT NULL,
    [FamilyNameOverride] nvarchar(255) NULL,
    [FamilyGreetingPrimaryOverride] nvarchar(255) NULL,
    [FamilyGreetingAllOverride] nvarchar(255) NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [AccountTitle] nvarchar(500) NOT NULL,
    [IsClient] bit NOT NULL,
    CONSTRAINT [PK_tw_Family] PRIMARY KEY ([FamilyID])
);
GO

CREATE TABLE [dbo].[tw_FamilyMember] (
    [FamilyMemberID] uniqueidentifier NOT NULL,
    [FamilyID] uniqueidentifier NOT NULL,
    [PersonID] uniqueidentifier NOT NULL,
    [FinanciallyResponsible] bit NOT NULL,
    [Role] nvarchar(50) NOT NULL,
    [Default] bit NOT NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_FamilyMember] PRIMARY KEY ([FamilyMemberID])
);
GO

CREATE TABLE [dbo].[tw_Feature] (
    [FeatureID] uniqueidentifier NOT NULL,
    [ParentFeatureID] uniqueidentifier NULL,
    [Title] nvarchar(100) NOT NULL,
    [Html] nvarchar(max) NULL,
    [FeatureVersionID] uniqueidentifier NOT NULL,
    [Order] int NOT NULL,
    [ShowOnHelpSite] bit NOT NULL,
    [Complete] bit NOT NULL,
    [ViewName] nvarchar(1000) NULL,
    [StateCommand] varchar(100) NULL,
    [LayoutCommand] varchar(100) NULL,
    [VideoEmbedCode] nvarchar(100) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_Feature] PRIMARY KEY ([FeatureID])
);
GO

CREATE TABLE [dbo].[tw_FeatureContentFile] (
    [FeatureContentFileID] uniqueidentifier NOT NULL,
    [ParentID] uniqueidentifier NOT NULL,
    [Location] nvarchar(1000) NOT NULL,
    [ThumbLocation] nvarchar(max) NULL,
    [Title] nvarchar(max) NULL,
    [Order] int NOT NULL,
    [Default] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_FeatureContentFile] PRIMARY KEY ([FeatureContentFileID])
);
GO

CREATE TABLE [dbo].[tw_FeatureLink] (
    [FeatureLinkID] uniqueidentifier NOT NULL,
    [FeatureID] uniqueidentifier NOT NULL,
    [LinkedFeatureID] uniqueidentifier NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_FeatureLink] PRIMARY KEY ([FeatureLinkID])
);
GO

CREATE TABLE [dbo].[tw_FeatureModule] (
    [FeatureModuleID] uniqueidentifier NOT NULL,
    [FeatureID] uniqueidentifier NOT NULL,
    [ModuleCode] nvarchar(50) NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_FeatureModule] PRIMARY KEY ([FeatureModuleID])
);
GO

CREATE TABLE [dbo].[tw_FeatureNote] (
    [FeatureNoteID] uniqueidentifier NOT NULL,
    [FeatureID] uniqueidentifier NOT NULL,
    [Note] nvarchar(max) NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_FeatureNote] PRIMARY KEY ([FeatureNoteID])
);
GO

CREATE TABLE [dbo].[tw_FeatureProcedure] (
    [FeatureProcedureID] uniqueidentifier NOT NULL,
    [FeatureID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Html] nvarchar(max) NULL,
    [Href] nvarchar(255) NULL,
    [ShowOnHelpSite] bit NOT NULL,
    [Order] int NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_FeatureProcedure] PRIMARY KEY ([FeatureProcedureID])
);
GO

CREATE TABLE [dbo].[tw_FeatureVersion] (
    [FeatureVersionID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Description] nvarchar(max) NULL,
    [MilestoneDate] nvarchar(max) NOT NULL,
    [Default] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_FeatureVersion] PRIMARY KEY ([FeatureVersionID])
);
GO

CREATE TABLE [dbo].[tw_FeedbackProvider] (
    [FeedbackProviderID] uniqueidentifier NOT NULL,
    [FeedbackReceiverID] uniqueidentifier NOT NULL,
    [StudentID] uniqueidentifier NOT NULL,
    [Feedback] nvarchar(max) NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_FeedbackProvider] PRIMARY KEY ([FeedbackProviderID])
);
GO

CREATE TABLE [dbo].[tw_FeedbackReceiver] (
    [FeedbackReceiverID] uniqueidentifier NOT NULL,
    [ParentID] uniqueidentifier NOT NULL,
    [Inquiry] nvarchar(max) NOT NULL,
    [AssessmentPeriodID] uniqueidentifier NOT NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [ParentSystemClassID] int NOT NULL,
    CONSTRAINT [PK_tw_FeedbackReceiver] PRIMARY KEY ([FeedbackReceiverID])
);
GO

CREATE TABLE [dbo].[tw_Filter] (
    [FilterID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Description] nvarchar(1000) NOT NULL,
    [OperatingOnType] varchar(255) NOT NULL,
    [UserID] uniqueidentifier NULL,
    [IsPublic] bit NOT NULL,
    [IsPublished] bit NOT NULL,
    [Quick] nvarchar(max) NOT NULL,
    [LastCount] int NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [AllowRuntime] bit NOT NULL,
    [FilterCategoryID] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_Filter] PRIMARY KEY ([FilterID])
);
GO

CREATE TABLE [dbo].[tw_FilterCategory] (
    [FilterCategoryID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_FilterCategory] PRIMARY KEY ([FilterCategoryID])
);
GO

CREATE TABLE [dbo].[tw_FilterCondition] (
    [FilterConditionID] uniqueidentifier NOT NULL,
    [ParentFilterID] uniqueidentifier NOT NULL,
    [FilterID] uniqueidentifier NULL,
    [OpeningParens] int NOT NULL,
    [ClosingParens] int NOT NULL,
    [Order] int NOT NULL,
    [PropertyName] nvarchar(max) NULL,
    [Operator] nvarchar(50) NOT NULL,
    [Conditional] nvarchar(max) NULL,
    [Value] nvarchar(max) NULL,
    [Title] nvarchar(max) NULL,
    [SystemFilter] nvarchar(max) NULL,
    [LastCount] int NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [AllowRuntime] bit NOT NULL,
    [RuntimeParameterTitle] nvarchar(1000) NULL,
    CONSTRAINT [PK_tw_FilterCondition] PRIMARY KEY ([FilterConditionID])
);
GO

CREATE TABLE [dbo].[tw_Fund] (
    [FundID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Code] nvarchar(50) NOT NULL,
    [GoalAmount] money NOT NULL,
    [Active] bit NOT NULL,
    [IsPublic] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [DonationCampaignID] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_Fund] PRIMARY KEY ([FundID])
);
GO

CREATE TABLE [dbo].[tw_Gradebook] (
    [GradebookID] uniqueidentifier NOT NULL,
    [CourseID] uniqueidentifier NOT NULL,
    [GradebookScaleTemplateID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [UseGradebookCategories] bit NOT NULL,
    [UseGradbookCategoryWeighting] bit NOT NULL,
    [UseGradingPeriod] bit NOT NULL,
    [IncludeFinal] bit NOT NULL,
    [Rounding] int NOT NULL,
    [DisplayType] nvarchar(50) NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_Gradebook] PRIMARY KEY ([GradebookID])
);
GO

CREATE TABLE [dbo].[tw_GradebookCategory] (
    [GradebookCategoryID] uniqueidentifier NOT NULL,
    [GradebookID] uniqueidentifier NULL,
    [Title] nvarchar(100) NOT NULL,
    [WeightPercentage] int NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_GradebookCategory] PRIMARY KEY ([GradebookCategoryID])
);
GO

CREATE TABLE [dbo].[tw_GradebookEntry] (
    [GradebookEntryID] uniqueidentifier NOT NULL,
    [GradebookCategoryID] uniqueidentifier NULL,
    [GradebookID] uniqueidentifier NOT NULL,
    [CourseJoinAssessmentPeriodID] uniqueidentifier NULL,
    [Title] nvarchar(100) NOT NULL,
    [Description] nvarchar(max) NULL,
    [GradingType] nvarchar(50) NOT NULL,
    [Instructions] nvarchar(max) NULL,
    [IsExtraCredit] bit NOT NULL,
    [TotalPoints] int NOT NULL,
    [DueDate] datetime NULL,
    [OutOfTotalPoints] int NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_GradebookEntry] PRIMARY KEY ([GradebookEntryID])
);
GO

CREATE TABLE [dbo].[tw_GradebookScaleItem] (
    [GradebookScaleItemID] uniqueidentifier NOT NULL,
    [GradebookID] uniqueidentifier NOT NULL,
    [Abbreviation] nvarchar(10) NOT NULL,
    [AtLeast] decimal(9,4) NOT NULL,
    [WhenEntered] decimal(9,4) NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_GradebookScaleItem] PRIMARY KEY ([GradebookScaleItemID])
);
GO

CREATE TABLE [dbo].[tw_GradebookScaleItemTemplate] (
    [GradebookScaleItemTemplateID] uniqueidentifier NOT NULL,
    [GradebookScaleTemplateID] uniqueidentifier NOT NULL,
    [Abbreviation] nvarchar(10) NOT NULL,
    [AtLeast] decimal(9,4) NOT NULL,
    [WhenEntered] decimal(9,4) NOT NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_GradebookScaleItemTemplate] PRIMARY KEY ([GradebookScaleItemTemplateID])
);
GO

CREATE TABLE [dbo].[tw_GradebookScaleTemplate] (
    [GradebookScaleTemplateID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Active] bit NOT NULL,
    [Default] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_GradebookScaleTemplate] PRIMARY KEY ([GradebookScaleTemplateID])
);
GO

CREATE TABLE [dbo].[tw_GradebookSpecialNotationItem] (
    [GradebookSpecialNotationItemID] uniqueidentifier NOT NULL,
    [GradebookID] uniqueidentifier NULL,
    [Abbreviation] nvarchar(10) NOT NULL,
    [Description] nvarchar(100) NOT NULL,
    [Action] nvarchar(50) NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_GradebookSpecialNotationItem] PRIMARY KEY ([GradebookSpecialNotationItemID])
);
GO

CREATE TABLE [dbo].[tw_GradebookStudentProgress] (
    [GradebookStudentProgressID] uniqueidentifier NOT NULL,
    [CourseID] uniqueidentifier NOT NULL,
    [CourseJoinAssessmentPeriodID] uniqueidentifier NULL,
    [Title] nvarchar(100) NOT NULL,
    [ReleaseToParents] bit NOT NULL,
    [AsOfDate] nvarchar(50) NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_GradebookStudentProgress] PRIMARY KEY ([GradebookStudentProgressID])
);
GO

CREATE TABLE [dbo].[tw_GradebookStudentProgressCategory] (
    [GradebookStudentProgressCategoryID] uniqueidentifier NOT NULL,
    [GradebookStudentProgressID] uniqueidentifier NOT NULL,
    [GradebookCategoryID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [WeightedPercentage] int NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_GradebookStudentProgressCategory] PRIMARY KEY ([GradebookStudentProgressCategoryID])
);
GO

CREATE TABLE [dbo].[tw_GradebookStudentProgressItem] (
    [GradebookStudentProgressItemID] uniqueidentifier NOT NULL,
    [GradebookStudentProgressID] uniqueidentifier NOT NULL,
    [RegistrationID] uniqueidentifier NOT NULL,
    [TotalPossiblePoints] decimal(9,4) NOT NULL,
    [CalculatedGrade] nvarchar(50) NULL,
    [CalculatedPoints] decimal(10,5) NULL,
    [CalculatedPercentage] decimal(10,5) NULL,
    [OverrideGrade] nvarchar(50) NULL,
    [OverridePoints] decimal(10,5) NULL,
    [OverridePercentage] decimal(10,5) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_GradebookStudentProgressItem] PRIMARY KEY ([GradebookStudentProgressItemID])
);
GO

CREATE TABLE [dbo].[tw_GradebookStudentProgressItemEntry] (
    [GradebookStudentProgressItemEntryID] uniqueidentifier NOT NULL,
    [GradebookStudentProgressItemID] uniqueidentifier NOT NULL,
    [GradebookStudentProgressCategoryID] uniqueidentifier NULL,
    [GradebookEntryID] uniqueidentifier NOT NULL,
    [TotalPoints] int NULL,
    [Points] decimal(10,5) NULL,
    [GradebookScaleItemID] uniqueidentifier NULL,
    [IsExtraCredit] bit NOT NULL,
    [DueDate] datetime NULL,
    [OutOfPoints] decimal(10,5) NULL,
    [OutOfTotalPoints] int NULL,
    [Percentage] decimal(10,5) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_GradebookStudentProgressItemEntry] PRIMARY KEY ([GradebookStudentProgressItemEntryID])
);
GO

CREATE TABLE [dbo].[tw_GraduationProgramOfStudy] (
    [GraduationProgramOfStudyID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Code] nvarchar(10) NOT NULL,
    [Default] bit NOT NULL,
    [Order] int NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_GraduationProgramOfStudy] PRIMARY KEY ([GraduationProgramOfStudyID])
);
GO

CREATE TABLE [dbo].[tw_Guardian] (
    [GuardianID] uniqueidentifier NOT NULL,
    [PersonID] uniqueidentifier NOT NULL,
    [GuardianOfPersonID] uniqueidentifier NOT NULL,
    [LegalGuardian] bit NOT NULL,
    [ApplicationRoleTypeID] uniqueidentifier NOT NULL,
    [Active] bit NOT NULL,
    [Order] int NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_Guardian] PRIMARY KEY ([GuardianID])
);
GO

CREATE TABLE [dbo].[tw_HealthCareProvider] (
    [HealthCareProviderID] uniqueidentifier NOT NULL,
    [HealthInfoID] uniqueidentifier NOT NULL,
    [Type] nvarchar(100) NOT NULL,
    [Name] nvarchar(100) NOT NULL,
    [Company] nvarchar(255) NULL,
    [WorkPhoneNumber] nvarchar(50) NOT NULL,
    [CellPhoneNumber] nvarchar(50) NULL,
    [HomePhoneNumber] nvarchar(50) NULL,
    [AddressLine1] nvarchar(50) NULL,
    [AddressLine2] nvarchar(50) NULL,
    [City] nvarchar(100) NULL,
    [Region] nvarchar(50) NULL,
    [PostalCode] nvarchar(50) NULL,
    [CountryCode] nvarchar(10) NULL,
    [EmailAddress] nvarchar(255) NULL,
    [ContactInEmergency] bit NOT NULL,
    [Notes] nvarchar(1000) NULL,
    [Order] int NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_HealthCareProvider] PRIMARY KEY ([HealthCareProviderID])
);
GO

CREATE TABLE [dbo].[tw_HealthCondition] (
    [HealthConditionID] uniqueidentifier NOT NULL,
    [Type] nvarchar(max) NULL,
    [Title] nvarchar(max) NOT NULL,
    [Description] nvarchar(max) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_HealthCondition] PRIMARY KEY ([HealthConditionID])
);
GO

CREATE TABLE [dbo].[tw_HealthConditionJoinHealthInfo] (
    [HealthConditionJoinHealthInfoID] uniqueidentifier NOT NULL,
    [HealthConditionID] uniqueidentifier NOT NULL,
    [HealthInfoID] uniqueidentifier NOT NULL,
    [Severity] int NOT NULL,
    [Symptoms] nvarchar(max) NULL,
    [Treatment] nvarchar(max) NULL,
    [Verified] nvarchar(50) NULL,
    [Notes] nvarchar(max) NULL,
    [ContactPhysician] bit NOT NULL,
    [ContactGuardian] bit NOT NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_HealthConditionJoinHealthInfo] PRIMARY KEY ([HealthConditionJoinHealthInfoID])
);
GO

CREATE TABLE [dbo].[tw_HealthInfo] (
    [HealthInfoID] uniqueidentifier NOT NULL,
    [PersonID] uniqueidentifier NOT NULL,
    [HealthInsuranceCompany] nvarchar(200) NULL,
    [HealthInsurancePolicyNumber] nvarchar(200) NULL,
    [HealthInsurancePolicyExpiration] nvarchar(50) NULL,
    [BloodType] nvarchar(50) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_HealthInfo] PRIMARY KEY ([HealthInfoID])
);
GO

CREATE TABLE [dbo].[tw_HealthMedicationCategory] (
    [HealthMedicationCategoryID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Description] nvarchar(max) NULL,
    [Created] datetime NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_HealthMedicationCategory] PRIMARY KEY ([HealthMedicationCategoryID])
);
GO

CREATE TABLE [dbo].[tw_HealthMedicationCategoryJoinHealthInfo] (
    [HealthMedicationCategoryJoinHealthInfoID] uniqueidentifier NOT NULL,
    [HealthMedicationCategoryID] uniqueidentifier NOT NULL,
    [HealthInfoID] uniqueidentifier NOT NULL,
    [HealthConditionJoinHealthInfoID] uniqueidentifier NULL,
    [MedicationName] nvarchar(255) NOT NULL,
    [Type] nvarchar(50) NOT NULL,
    [Form] nvarchar(50) NULL,
    [Verified] nvarchar(50) NULL,
    [Instructions] nvarchar(max) NULL,
    [Frequency] nvarchar(255) NULL,
    [Warnings] nvarchar(255) NULL,
    [SideEffects] nvarchar(255) NULL,
    [PrescribedDate] nvarchar(50) NULL,
    [ExpirationDate] nvarchar(50) NULL,
    [Refridgerate] bit NOT NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_HealthMedicationCategoryJoinHealthInfo] PRIMARY KEY ([HealthMedicationCategoryJoinHealthInfoID])
);
GO

CREATE TABLE [dbo].[tw_HealthPermission] (
    [HealthPermissionID] uniqueidentifier NOT NULL,
    [Type] nvarchar(50) NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Description] nvarchar(max) NULL,
    [RequiredToAnswer] bit NOT NULL,
    [RequiredToAgree] bit NOT NULL,
    [RequireSignature] bit NOT NULL,
    [Active] bit NOT NULL,
    [Order] int NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_HealthPermission] PRIMARY KEY ([HealthPermissionID])
);
GO

CREATE TABLE [dbo].[tw_HealthPermissionJoinHealthInfo] (
    [HealthPermissionJoinHealthInfoID] uniqueidentifier NOT NULL,
    [HealthPermissionID] uniqueidentifier NOT NULL,
    [HealthInfoID] uniqueidentifier NOT NULL,
    [Agree] bit NULL,
    [Signature] nvarchar(100) NULL,
    [Answer] nvarchar(100) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_HealthPermissionJoinHealthInfo] PRIMARY KEY ([HealthPermissionJoinHealthInfoID])
);
GO

CREATE TABLE [dbo].[tw_HealthVaccination] (
    [HealthVaccinationID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Description] nvarchar(max) NULL,
    [RequireVaccinatedDate] bit NOT NULL,
    [RequireExpirationDate] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [IsRequired] bit NOT NULL,
    [RequiredDoses] int NOT NULL,
    CONSTRAINT [PK_tw_HealthVaccination] PRIMARY KEY ([HealthVaccinationID])
);
GO

CREATE TABLE [dbo].[tw_HealthVaccinationJoinHealthInfo] (
    [HealthVaccinationJoinHealthInfoID] uniqueidentifier NOT NULL,
    [HealthVaccinationID] uniqueidentifier NOT NULL,
    [HealthInfoID] uniqueidentifier NOT NULL,
    [VaccinatedDate] nvarchar(50) NULL,
    [ExpirationDate] nvarchar(50) NULL,
    [ExemptionType] nvarchar(50) NULL,
    [ExemptionDate] nvarchar(50) NULL,
    [Verified] nvarchar(50) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [Notes] nvarchar(max) NULL,
    [Dose] nchar(50) NULL,
    [VaccinationCompletedDate] date NULL,
    [DoseInt] int NOT NULL,
    CONSTRAINT [PK_tw_HealthVaccinationJoinHealthInfo] PRIMARY KEY ([HealthVaccinationJoinHealthInfoID])
);
GO

CREATE TABLE [dbo].[tw_HeardAbout] (
    [HeardAboutID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Order] int NOT NULL,
    [Default] bit NOT NULL,
    [IsPublic] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_HeardAbout] PRIMARY KEY ([HeardAboutID])
);
GO

CREATE TABLE [dbo].[tw_HistoryLog] (
    [HistoryLogID] uniqueidentifier NOT NULL,
    [UserID] uniqueidentifier NOT NULL,
    [UserName] nvarchar(max) NULL,
    [ChangeCode] nvarchar(50) NOT NULL,
    [OccurredOn] datetime NOT NULL,
    [Table] nvarchar(255) NOT NULL,
    [PrimaryKeyValue] nvarchar(100) NOT NULL,
    [ChangedDataJSON] nvarchar(max) NULL,
    [ParentID] nvarchar(max) NULL,
    [IPAddress] nvarchar(50) NOT NULL,
    CONSTRAINT [PK_tw_HistoryLog] PRIMARY KEY ([HistoryLogID])
);
GO

CREATE TABLE [dbo].[tw_HolidayList] (
    [HolidayListID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Description] nvarchar(max) NULL,
    [Date] nvarchar(max) NOT NULL,
    [SchoolDayTypeID] uniqueidentifier NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_HolidayList] PRIMARY KEY ([HolidayListID])
);
GO

CREATE TABLE [dbo].[tw_ImportColumnMap] (
    [ImportColumnMapID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [ImportTypeID] uniqueidentifier NOT NULL,
    [ImportLogID] uniqueidentifier NOT NULL,
    [Notes] nvarchar(max) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ImportColumnMap] PRIMARY KEY ([ImportColumnMapID])
);
GO

CREATE TABLE [dbo].[tw_ImportColumnMapItem] (
    [ImportColumnMapItemID] uniqueidentifier NOT NULL,
    [ImportColumnMapID] uniqueidentifier NOT NULL,
    [IncomingColumnName] nvarchar(1000) NOT NULL,
    [MapToColumnName] nvarchar(1000) NULL,
    [Transformation] nvarchar(100) NULL,
    [Order] int NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ImportColumnMapItem] PRIMARY KEY ([ImportColumnMapItemID])
);
GO

CREATE TABLE [dbo].[tw_ImportLog] (
    [ImportLogID] uniqueidentifier NOT NULL,
    [ImportTypeID] uniqueidentifier NOT NULL,
    [UserID] uniqueidentifier NOT NULL,
    [ImportedOn] datetime NOT NULL,
    [OriginalData] varbinary(max) NOT NULL,
    [Filename] nvarchar(255) NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ImportLog] PRIMARY KEY ([ImportLogID])
);
GO

CREATE TABLE [dbo].[tw_ImportLogLineItem] (
    [ImportLogLineItemID] uniqueidentifier NOT NULL,
    [ImportLogID] uniqueidentifier NOT NULL,
    [ImportResultTypeID] uniqueidentifier NOT NULL,
    [RowNumber] int NOT NULL,
    [RowData] nvarchar(max) NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ImportLogLineItem] PRIMARY KEY ([ImportLogLineItemID])
);
GO

CREATE TABLE [dbo].[tw_ImportLogLineItemAction] (
    [ImportLogLineItemActionID] uniqueidentifier NOT NULL,
    [ImportLogLineItemID] uniqueidentifier NOT NULL,
    [Exception] bit NOT NULL,
    [Resolved] bit NOT NULL,
    [ActionTaken] nvarchar(max) NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ImportLogLineItemAction] PRIMARY KEY ([ImportLogLineItemActionID])
);
GO

CREATE TABLE [dbo].[tw_ImportLogMap] (
    [ImportLogMapID] uniqueidentifier NOT NULL,
    [OutsideSystemID] nvarchar(100) NOT NULL,
    [OutsideSystemName] nvarchar(50) NOT NULL,
    [OurID] uniqueidentifier NOT NULL,
    [OurTable] nvarchar(50) NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ImportLogMap] PRIMARY KEY ([ImportLogMapID])
);
GO

CREATE TABLE [dbo].[tw_ImportMap] (
    [ImportMapID] uniqueidentifier NOT NULL,
    [OldTable] nvarchar(200) NOT NULL,
    [NewTable] nvarchar(200) NOT NULL,
    [OldID] int NOT NULL,
    [NewID] uniqueidentifier NOT NULL,
    [Imported] datetime NOT NULL,
    CONSTRAINT [PK_tw_ImportMap] PRIMARY KEY ([ImportMapID])
);
GO

CREATE TABLE [dbo].[tw_ImportResultType] (
    [ImportResultTypeID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Code] nvarchar(50) NOT NULL,
    [WasSuccessful] bit NOT NULL,
    [RequiresAction] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ImportResultType] PRIMARY KEY ([ImportResultTypeID])
);
GO

CREATE TABLE [dbo].[tw_ImportType] (
    [ImportTypeID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Code] nvarchar(50) NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ImportType] PRIMARY KEY ([ImportTypeID])
);
GO

CREATE TABLE [dbo].[tw_InformationalJoin] (
    [InformationalJoinID] uniqueidentifier NOT NULL,
    [LeftObjectID] uniqueidentifier NOT NULL,
    [LeftSystemClassID] int NOT NULL,
    [RightObjectID] uniqueidentifier NOT NULL,
    [RightSystemClassID] int NOT NULL,
    [Note] nvarchar(100) NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [Code] nvarchar(50) NULL,
    CONSTRAINT [PK_tw_InformationalJoin] PRIMARY KEY ([InformationalJoinID])
);
GO

CREATE TABLE [dbo].[tw_Inquiry] (
    [InquiryID] uniqueidentifier NOT NULL,
    [MetaDataGroupID] uniqueidentifier NULL,
    [DateOfInquiry] datetime NOT NULL,
    [InquiryType] nvarchar(50) NOT NULL,
    [InquiryFor] uniqueidentifier NOT NULL,
    [InquiryMethod] nvarchar(50) NOT NULL,
    [InquiryStatus] nvarchar(max) NULL,
    [Firstname] nvarchar(100) NOT NULL,
    [Lastname] nvarchar(100) NOT NULL,
    [Gender] nvarchar(max) NULL,
    [ParentWorkflowID] uniqueidentifier NULL,
    [HeardAboutID] uniqueidentifier NULL,
    [HeardAboutOther] nvarchar(max) NULL,
    [HeardAboutDate] datetime NULL,
    [ClassOfID] uniqueidentifier NULL,
    [StudentID] uniqueidentifier NULL,
    [UseExistingAdmissionID] uniqueidentifier NULL,
    [SuperTermID] uniqueidentifier NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [DateOfBirth] datetime NULL,
    [TrackingData] nvarchar(max) NULL,
    CONSTRAINT [PK_tw_Inquiry] PRIMARY KEY ([InquiryID])
);
GO

CREATE TABLE [dbo].[tw_InquiryJoin] (
    [InquiryJoinID] uniqueidentifier NOT NULL,
    [InquiryID] uniqueidentifier NOT NULL,
    [PersonID] uniqueidentifier NOT NULL,
    [RelativeTypeID] uniqueidentifier NULL,
    [ReceiveCommunication] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_InquiryJoin] PRIMARY KEY ([InquiryJoinID])
);
GO

CREATE TABLE [dbo].[tw_InquiryTemplate] (
    [InquiryTemplateID] uniqueidentifier NOT NULL,
    [MetaDataGroupID] uniqueidentifier NULL,
    [Title] nvarchar(100) NOT NULL,
    [Description] nvarchar(1000) NOT NULL,
    [DefaultTaskTemplateID] uniqueidentifier NULL,
    [InitialWorkflowID] uniqueidentifier NULL,
    [InquiryMethod] nvarchar(50) NOT NULL,
    [IntroTemplateID] uniqueidentifier NULL,
    [SuccessTemplateID] uniqueidentifier NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_InquiryTemplate] PRIMARY KEY ([InquiryTemplateID])
);
GO

CREATE TABLE [dbo].[tw_IntegrationData] (
    [IntegrationDataID] uniqueidentifier NOT NULL,
    [IntegrationSyncLogID] uniqueidentifier NOT NULL,
    [ParentID] uniqueidentifier NOT NULL,
    [ParentSystemClassID] int NOT NULL,
    [Namespace] nvarchar(255) NOT NULL,
    [Key] nvarchar(512) NOT NULL,
    [Value] nvarchar(max) NOT NULL,
    [Type] int NOT NULL,
    [ExternalTimestamp] nvarchar(150) NULL,
    [ExternalTimestampType] int NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_IntegrationData] PRIMARY KEY ([IntegrationDataID])
);
GO

CREATE TABLE [dbo].[tw_IntegrationEvent] (
    [IntegrationEventID] uniqueidentifier NOT NULL,
    [OccurredAt] datetime NOT NULL,
    [Action] nvarchar(max) NOT NULL,
    [Status] nvarchar(50) NOT NULL,
    [StatusLog] nvarchar(max) NULL,
    [Notes] nvarchar(max) NULL,
    [Username] nvarchar(100) NOT NULL,
    [OccurredVia] nvarchar(50) NOT NULL,
    [OccurredViaNamespace] nvarchar(255) NULL,
    [OccurredViaVersion] nvarchar(50) NULL,
    [IPAddress] nvarchar(50) NOT NULL,
    [IsRollback] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_IntegrationEvent] PRIMARY KEY ([IntegrationEventID])
);
GO

CREATE TABLE [dbo].[tw_IntegrationMapping] (
    [IntegrationMappingID] uniqueidentifier NOT NULL,
    [IntegrationCode] nvarchar(50) NOT NULL,
    [ParentID] uniqueidentifier NOT NULL,
    [ParentSystemClassID] int NOT NULL,
    [Namespace] nvarchar(255) NOT NULL,
    [Key] nvarchar(512) NULL,
    [Value] nvarchar(max) NULL,
    [Type] int NULL,
    [DisableSync] bit NOT NULL,
    [ExternalTimestamp] nvarchar(150) NULL,
    [ExternalTimestampType] int NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [Title] nvarchar(150) NULL,
    CONSTRAINT [PK_tw_IntegrationMapping] PRIMARY KEY ([IntegrationMappingID])
);
GO

CREATE TABLE [dbo].[tw_IntegrationMappingLog] (
    [IntegrationMappingLogID] uniqueidentifier NOT NULL,
    [IntegrationMappingID] uniqueidentifier NOT NULL,
    [IntegrationEventID] uniqueidentifier NOT NULL,
    [Action] nvarchar(50) NOT NULL,
    [Status] nvarchar(50) NOT NULL,
    [Note] nvarchar(max) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_IntegrationMappingLog] PRIMARY KEY ([IntegrationMappingLogID])
);
GO

CREATE TABLE [dbo].[tw_IntegrationSyncDetail] (
    [IntegrationSyncDetailID] uniqueidentifier NOT NULL,
    [ParentID] uniqueidentifier NOT NULL,
    [ParentSystemClassID] int NOT NULL,
    [OccurredAt] datetime NOT NULL,
    [Status] nvarchar(50) NOT NULL,
    [StatusLog] nvarchar(max) NULL,
    [Notes] nvarchar(max) NULL,
    [Username] nvarchar(100) NOT NULL,
    [OccurredVia] nvarchar(50) NOT NULL,
    [OccurredViaNamespace] nvarchar(255) NULL,
    [OccurredViaVersion] nvarchar(50) NULL,
    [IPAddress] nvarchar(50) NOT NULL,
    [IsRolledBack] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_IntegrationSyncDetail] PRIMARY KEY ([IntegrationSyncDetailID])
);
GO

CREATE TABLE [dbo].[tw_IntegrationSyncLog] (
    [IntegrationSyncLogID] uniqueidentifier NOT NULL,
    [IntegrationCode] nvarchar(50) NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_IntegrationSyncLog] PRIMARY KEY ([IntegrationSyncLogID])
);
GO

CREATE TABLE [dbo].[tw_Invoice] (
    [InvoiceID] uniqueidentifier NOT NULL,
    [InvoiceNumber] varchar(100) NOT NULL,
    [ExternalInvoiceNumber] nvarchar(100) NULL,
    [PurchaseOrderNumber] nvarchar(50) NOT NULL,
    [OwnerID] uniqueidentifier NOT NULL,
    [OwnerSystemClassID] int NOT NULL,
    [OwnerDescription] nvarchar(1000) NOT NULL,
    [Terms] nvarchar(100) NULL,
    [ShippingAmount] money NOT NULL,
    [TaxAmount1] money NOT NULL,
    [TaxAmount2] money NOT NULL,
    [SubTotal] money NOT NULL,
    [Amount] money NOT NULL,
    [Deleted] bit NOT NULL,
    [InvoiceDate] varchar(50) NOT NULL,
    [DueDate] varchar(50) NOT NULL,
    [LastRemindedDate] varchar(50) NULL,
    [DisplayNote] nvarchar(1000) NOT NULL,
    [DeliveryMethodType] varchar(50) NOT NULL,
    [ToSend] bit NOT NULL,
    [InvoiceTemplateID] uniqueidentifier NULL,
    [StatementTemplateID] uniqueidentifier NULL,
    [AllowOnlinePayments] bit NOT NULL,
    [AutoPayments] bit NOT NULL,
    [AutoPaymentInformationID] uniqueidentifier NULL,
    [BillingFirstName] nvarchar(100) NOT NULL,
    [BillingLastName] nvarchar(100) NOT NULL,
    [BillingPhoneNumber] nvarchar(50) NOT NULL,
    [BillingEmail] nvarchar(255) NOT NULL,
    [BillingCompany] nvarchar(100) NOT NULL,
    [BillingAddress1] nvarchar(100) NOT NULL,
    [BillingAddress2] nvarchar(100) NOT NULL,
    [BillingCity] nvarchar(100) NOT NULL,
    [BillingRegion] nvarchar(100) NOT NULL,
    [BillingPostalCode] nvarchar(10) NOT NULL,
    [BillingCountry] nvarchar(100) NOT NULL,
    [ShippingFirstName] nvarchar(100) NOT NULL,
    [ShippingLastName] nvarchar(100) NOT NULL,
    [ShippingPhoneNumber] nvarchar(50) NOT NULL,
    [ShippingEmail] nvarchar(255) NOT NULL,
    [ShippingCompany] nvarchar(max) NOT NULL,
    [ShippingAddress1] nvarchar(100) NOT NULL,
    [ShippingAddress2] nvarchar(100) NOT NULL,
    [ShippingCity] nvarchar(100) NOT NULL,
    [ShippingRegion] nvarchar(100) NOT NULL,
    [ShippingPostalCode] nvarchar(10) NOT NULL,
    [ShippingCountry] nvarchar(100) NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [PaymentPlanID] uniqueidentifier NULL,
    [InvoiceDescription] nvarchar(500) NULL,
    [FamilyID] uniqueidentifier NULL,
    [BillingInvoiceContactInformationID] uniqueidentifier NULL,
    [ShippingInvoiceContactInformationID] uniqueidentifier NULL,
    [IsCreditMemo] bit NOT NULL,
    [TypeCode] nvarchar(50) NOT NULL,
    CONSTRAINT [PK_tw_Invoice] PRIMARY KEY ([InvoiceID])
);
GO

CREATE TABLE [dbo].[tw_InvoiceContactInformation] (
    [InvoiceContactInformationID] uniqueidentifier NOT NULL,
    [FamilyID] uniqueidentifier NULL,
    [FirstName] nvarchar(100) NOT NULL,
    [LastName] nvarchar(100) NOT NULL,
    [PhoneNumber] nvarchar(50) NOT NULL,
    [Email] nvarchar(255) NOT NULL,
    [Company] nvarchar(max) NOT NULL,
    [Address1] nvarchar(100) NOT NULL,
    [Address2] nvarchar(100) NOT NULL,
    [City] nvarchar(100) NOT NULL,
    [Region] nvarchar(100) NOT NULL,
    [PostalCode] nvarchar(10) NOT NULL,
    [Country] nvarchar(100) NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_InvoiceContactInformation] PRIMARY KEY ([InvoiceContactInformationID])
);
GO

CREATE TABLE [dbo].[tw_InvoiceLineItem] (
    [InvoiceLineItemID] uniqueidentifier NOT NULL,
    [InvoiceID] uniqueidentifier NOT NULL,
    [Quantity] decimal(9,4) NOT NULL,
    [AccountingItemID] uniqueidentifier NOT NULL,
    [Description] nvarchar(200) NOT NULL,
    [AccountingClassID] uniqueidentifier NULL,
    [Rate] decimal(9,4) NOT NULL,
    [TotalAmount] money NOT NULL,
    [Adjustment] decimal(9,4) NOT NULL,
    [Order] int NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_InvoiceLineItem] PRIMARY KEY ([InvoiceLineItemID])
);
GO

CREATE TABLE [dbo].[tw_InvoiceLineItemJoin] (
    [InvoiceLineItemJoinID] uniqueidentifier NOT NULL,
    [ParentID] uniqueidentifier NOT NULL,
    [ParentSystemClassID] int NOT NULL,
    [InvoiceLineItemID] uniqueidentifier NOT NULL,
    [Charges] money NOT NULL,
    [Fees] money NOT NULL,
    [Overtime] money NOT NULL,
    [Total] money NOT NULL,
    [Description] nvarchar(200) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_InvoiceLineItemJoin] PRIMARY KEY ([InvoiceLineItemJoinID])
);
GO

CREATE TABLE [dbo].[tw_IPAddressTracking] (
    [IPAddressTrackingID] uniqueidentifier NOT NULL,
    [IPAddress] nvarchar(max) NOT NULL,
    [ParentID] uniqueidentifier NOT NULL,
    [ParentSystemClassID] int NOT NULL,
    [Description] nvarchar(max) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_IPAddressTracking] PRIMARY KEY ([IPAddressTrackingID])
);
GO

CREATE TABLE [dbo].[tw_Lead] (
    [LeadID] uniqueidentifier NOT NULL,
    [SuperTermID] uniqueidentifier NOT NULL,
    [ProgramID] uniqueidentifier NOT NULL,
    [DateOfLead] nvarchar(50) NOT NULL,
    [Firstname] nvarchar(100) NOT NULL,
    [Lastname] nvarchar(100) NOT NULL,
    [HtmlNote] nvarchar(max) NULL,
    [NameNotKnown] bit NOT NULL,
    [Gender] nvarchar(20) NULL,
    [DateOfBirth] nvarchar(50) NULL,
    [FamilyType] nvarchar(50) NULL,
    [StartingTermID] uniqueidentifier NULL,
    [IsSEVIS] bit NOT NULL,
    [IsReenrollment] bit NOT NULL,
    [ReenrollmentFromLeadID] uniqueidentifier NULL,
    [LeadSource] nvarchar(255) NULL,
    [LeadSourceID] uniqueidentifier NULL,
    [HeardAboutID] uniqueidentifier NULL,
    [HeardAboutOther] nvarchar(200) NULL,
    [HeardAboutDate] nvarchar(max) NULL,
    [ClassOfID] uniqueidentifier NULL,
    [StudentID] uniqueidentifier NULL,
    [AdmissionID] uniqueidentifier NULL,
    [IsSelfApplicant] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [MiddleName] nvarchar(50) NULL,
    [StudentIdentification] nvarchar(50) NULL,
    [GovernmentIdentification] nvarchar(50) NULL,
    [TrackingData] nvarchar(1000) NULL,
    CONSTRAINT [PK_tw_Lead] PRIMARY KEY ([LeadID])
);
GO

CREATE TABLE [dbo].[tw_LeadApplication] (
    [LeadApplicationID] uniqueidentifier NOT NULL,
    [LeadID] uniqueidentifier NOT NULL,
    [DateOfApplication] varchar(50) NOT NULL,
    [MultiPartFormInstanceID] uniqueidentifier NULL,
    [ResponsiblePersonID] uniqueidentifier NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_LeadApplication] PRIMARY KEY ([LeadApplicationID])
);
GO

CREATE TABLE [dbo].[tw_LeadContract] (
    [LeadContractID] uniqueidentifier NOT NULL,
    [LeadID] uniqueidentifier NOT NULL,
    [InvoiceID] uniqueidentifier NULL,
    [TuitionInsuranceInvoiceID] uniqueidentifier NULL,
    [MultiPartFormInstanceID] uniqueidentifier NULL,
    [DateOfContract] varchar(50) NOT NULL,
    [DueDateOverride] nvarchar(50) NULL,
    [TuitionInsuranceDueDateOverride] nvarchar(50) NULL,
    [ResponsiblePersonID] uniqueidentifier NULL,
    [ReleaseToParents] bit NOT NULL,
    [LeadContractPaymentScheduleID] uniqueidentifier NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_LeadContract] PRIMARY KEY ([LeadContractID])
);
GO

CREATE TABLE [dbo].[tw_LeadContractLineItem] (
    [LeadContractLineItemID] uniqueidentifier NOT NULL,
    [ParentID] uniqueidentifier NOT NULL,
    [ParentSystemClassID] int NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [BehaviorType] nvarchar(50) NOT NULL,
    [Optional] bit NOT NULL,
    [AllowDiscount] bit NOT NULL,
    [DollarAmount] money NULL,
    [Percentage] decimal(9,4) NULL,
    [LineItemType] nvarchar(50) NOT NULL,
    [AccountingItemID] uniqueidentifier NOT NULL,
    [AccountingClassID] uniqueidentifier NULL,
    [OptedIn] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [ExcludeFromTuitionSubtotal] bit NOT NULL,
    [BeginDate] nvarchar(50) NULL,
    [EndDate] nvarchar(50) NULL,
    [PerFamily] bit NOT NULL,
    CONSTRAINT [PK_tw_LeadContractLineItem] PRIMARY KEY ([LeadContractLineItemID])
);
GO

CREATE TABLE [dbo].[tw_LeadContractLineItemTemplate] (
    [LeadContractLineItemTemplateID] uniqueidentifier NOT NULL,
    [ProgramID] uniqueidentifier NULL,
    [Title] nvarchar(100) NOT NULL,
    [BehaviorType] nvarchar(50) NOT NULL,
    [Optional] bit NOT NULL,
    [AllowDiscount] bit NOT NULL,
    [DollarAmount] money NULL,
    [Percentage] decimal(9,4) NULL,
    [LineItemType] nvarchar(50) NOT NULL,
    [AccountingItemID] uniqueidentifier NOT NULL,
    [AccountingClassID] uniqueidentifier NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [OptedIn] bit NOT NULL,
    [ExcludeFromTuitionSubtotal] bit NOT NULL,
    [BeginDate] nvarchar(50) NULL,
    [EndDate] nvarchar(50) NULL,
    [PerFamily] bit NOT NULL,
    CONSTRAINT [PK_tw_LeadContractLineItemTemplate] PRIMARY KEY ([LeadContractLineItemTemplateID])
);
GO

CREATE TABLE [dbo].[tw_LeadContractPaymentSchedule] (
    [LeadContractPaymentScheduleID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [FeeAmount] money NULL,
    [SuperTermID] uniqueidentifier NOT NULL,
    [Active] bit NOT NULL,
    [Order] int NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [PercentageAmount] decimal(5,2) NULL,
    [PercentageAppliedTo] nvarchar(50) NULL,
    [InvoicedToJalmeVo] bit NOT NULL,
    [RoundToNearest] money NOT NULL,
    [PaymentPlanPolicyID] uniqueidentifier NULL,
    [Default] bit NOT NULL,
    [RequireTuitionInsurance] bit NOT NULL,
    [TuitionInsuranceDueDateOverride] nvarchar(50) NULL,
    CONSTRAINT [PK_tw_LeadContractPaymentSchedule] PRIMARY KEY ([LeadContractPaymentScheduleID])
);
GO

CREATE TABLE [dbo].[tw_LeadContractPaymentScheduleItem] (
    [LeadContractPaymentScheduleItemID] uniqueidentifier NOT NULL,
    [LeadContractPaymentScheduleID] uniqueidentifier NOT NULL,
    [DueDate] nvarchar(50) NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [Percentage] decimal(9,4) NULL,
    CONSTRAINT [PK_tw_LeadContractPaymentScheduleItem] PRIMARY KEY ([LeadContractPaymentScheduleItemID])
);
GO

CREATE TABLE [dbo].[tw_LeadEnrollmentConfiguration] (
    [LeadEnrollmentConfigurationID] uniqueidentifier NOT NULL,
    [SuperTermID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Description] nvarchar(max) NULL,
    [ClassSizeIdeal] int NOT NULL,
    [ClassSizeMax] int NOT NULL,
    [NonCompetitive] bit NULL,
    [ApplicationDueDate] varchar(50) NULL,
    [EnrollmentContractDueDate] varchar(50) NULL,
    [ReenrollmentContractDueDate] varchar(50) NULL,
    [TuitionInsuranceDueDate] nvarchar(50) NULL,
    [BeginDate] varchar(50) NOT NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [ReleaseToParents] bit NOT NULL,
    [ReleaseToParentsReenrollment] bit NOT NULL,
    CONSTRAINT [PK_tw_LeadEnrollmentConfiguration] PRIMARY KEY ([LeadEnrollmentConfigurationID])
);
GO

CREATE TABLE [dbo].[tw_LeadEnrollmentConfigurationJoinProgram] (
    [LeadEnrollmentConfigurationJoinProgramID] uniqueidentifier NOT NULL,
    [LeadEnrollmentConfigurationID] uniqueidentifier NOT NULL,
    [ProgramID] uniqueidentifier NOT NULL,
    [LeadWorkflowConfigurationID] uniqueidentifier NOT NULL,
    [InquiryMetaDataGroupID] uniqueidentifier NULL,
    [ApplicationMetaDataGroupID] uniqueidentifier NULL,
    [ApplicationMultiPartFormID] uniqueidentifier NULL,
    [ContractMultiPartFormID] uniqueidentifier NULL,
    [ClassSizeGuestimate] int NULL,
    [ClassSizeIdealOverride] int NULL,
    [ClassSizeMaxOverride] int NULL,
    [NonCompetitiveOverride] bit NULL,
    [ApplicationDueDateOverride] varchar(50) NULL,
    [EnrollmentContractDueDateOverride] varchar(50) NULL,
    [ReenrollmentContractDueDateOverride] varchar(50) NULL,
    [TuitionInsuranceDueDateOverride] nvarchar(50) NULL,
    [SuccessTemplateID] uniqueidentifier NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [LeadMetaDataGroupID] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_LeadEnrollmentConfigurationJoinProgram] PRIMARY KEY ([LeadEnrollmentConfigurationJoinProgramID])
);
GO

CREATE TABLE [dbo].[tw_LeadInquiry] (
    [LeadInquiryID] uniqueidentifier NOT NULL,
    [LeadID] uniqueidentifier NOT NULL,
    [DateOfInquiry] varchar(50) NOT NULL,
    [OverrideMetaDataGroupID] uniqueidentifier NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_LeadInquiry] PRIMARY KEY ([LeadInquiryID])
);
GO

CREATE TABLE [dbo].[tw_LeadJoinPerson] (
    [LeadJoinPersonID] uniqueidentifier NOT NULL,
    [LeadID] uniqueidentifier NOT NULL,
    [PersonID] uniqueidentifier NOT NULL,
    [RelativeTypeID] uniqueidentifier NOT NULL,
    [ReceiveCommunication] bit NOT NULL,
    [IsGuardian] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_LeadJoinPerson] PRIMARY KEY ([LeadJoinPersonID])
);
GO

CREATE TABLE [dbo].[tw_LeadPhase] (
    [LeadPhaseID] uniqueidentifier NOT NULL,
    [Title] nvarchar(max) NOT NULL,
    [Code] nvarchar(max) NULL,
    [Order] int NOT NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_LeadPhase] PRIMARY KEY ([LeadPhaseID])
);
GO

CREATE TABLE [dbo].[tw_LeadStatus] (
    [LeadStatusID] uniqueidentifier NOT NULL,
    [LeadPhaseID] uniqueidentifier NOT NULL,
    [LeadStatusTypeID] uniqueidentifier NOT NULL,
    [Code] nvarchar(100) NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [DaysTillStalled] int NOT NULL,
    [DaysTillFailed] int NOT NULL,
    [Order] int NOT NULL,
    [IsMilestone] bit NOT NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_LeadStatus] PRIMARY KEY ([LeadStatusID])
);
GO

CREATE TABLE [dbo].[tw_LeadStatusLog] (
    [LeadStatusLogID] uniqueidentifier NOT NULL,
    [LeadID] uniqueidentifier NOT NULL,
    [LeadStatusID] uniqueidentifier NOT NULL,
    [BeginDate] datetime NOT NULL,
    [ActivityDate] datetime NULL,
    [ParentID] uniqueidentifier NULL,
    [ParentSystemClassID] int NULL,
    [Notes] nvarchar(255) NULL,
    [Reason] nvarchar(255) NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_LeadStatusLog] PRIMARY KEY ([LeadStatusLogID])
);
GO

CREATE TABLE [dbo].[tw_LeadStatusReason] (
    [LeadStatusReasonID] uniqueidentifier NOT NULL,
    [LeadStatusID] uniqueidentifier NOT NULL,
    [ReasonText] nvarchar(255) NOT NULL,
    [Order] int NOT NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_LeadStatusReason] PRIMARY KEY ([LeadStatusReasonID])
);
GO

CREATE TABLE [dbo].[tw_LeadStatusType] (
    [LeadStatusTypeID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_LeadStatusType] PRIMARY KEY ([LeadStatusTypeID])
);
GO

CREATE TABLE [dbo].[tw_LeadWorkflowConfiguration] (
    [LeadWorkflowConfigurationID] uniqueidentifier NOT NULL,
    [Title] nvarchar(max) NOT NULL,
    [Description] nvarchar(max) NULL,
    [IsReenrollment] bit NOT NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_LeadWorkflowConfiguration] PRIMARY KEY ([LeadWorkflowConfigurationID])
);
GO

CREATE TABLE [dbo].[tw_LeadWorkflowConfigurationJoinLeadPhase] (
    [LeadWorkflowConfigurationJoinLeadPhaseID] uniqueidentifier NOT NULL,
    [LeadWorkflowConfigurationID] uniqueidentifier NOT NULL,
    [LeadPhaseID] uniqueidentifier NOT NULL,
    [Required] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_LeadWorkflowConfigurationJoinLeadPhase] PRIMARY KEY ([LeadWorkflowConfigurationJoinLeadPhaseID])
);
GO

CREATE TABLE [dbo].[tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate] (
    [LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplateID] uniqueidentifier NOT NULL,
    [LeadWorkflowConfigurationJoinLeadPhaseID] uniqueidentifier NOT NULL,
    [TaskTemplateID] uniqueidentifier NOT NULL,
    [Order] int NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate] PRIMARY KEY ([LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplateID])
);
GO

CREATE TABLE [dbo].[tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow] (
    [LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflowID] uniqueidentifier NOT NULL,
    [LeadWorkflowConfigurationJoinLeadPhaseID] uniqueidentifier NOT NULL,
    [WorkflowID] uniqueidentifier NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow] PRIMARY KEY ([LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflowID])
);
GO

CREATE TABLE [dbo].[tw_LeadWorkflowConfigurationJoinLeadStatus] (
    [LeadWorkflowConfigurationJoinLeadStatusID] uniqueidentifier NOT NULL,
    [LeadWorkflowConfigurationID] uniqueidentifier NOT NULL,
    [LeadStatusID] uniqueidentifier NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_LeadWorkflowConfigurationJoinLeadStatus] PRIMARY KEY ([LeadWorkflowConfigurationJoinLeadStatusID])
);
GO

CREATE TABLE [dbo].[tw_MailMerge] (
    [MailMergeID] uniqueidentifier NOT NULL,
    [MailMergeBaseID] nvarchar(1000) NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [FilenameTemplate] nvarchar(1000) NULL,
    [DocType] nvarchar(50) NOT NULL,
    [Text] nvarchar(max) NOT NULL,
    [IsPublic] bit NOT NULL,
    [OwnerUserID] uniqueidentifier NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_MailMerge] PRIMARY KEY ([MailMergeID])
);
GO

CREATE TABLE [dbo].[tw_MasterCourse] (
    [MasterCourseID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [CourseNumber] nvarchar(50) NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_MasterCourse] PRIMARY KEY ([MasterCourseID])
);
GO

CREATE TABLE [dbo].[tw_MatriculationStatus] (
    [MatriculationStatusID] uniqueidentifier NOT NULL,
    [Title] nvarchar(50) NOT NULL,
    [UniqueCode] nvarchar(50) NOT NULL,
    [Graduated] bit NOT NULL,
    [Withdrawn] bit NOT NULL,
    [IncludeInAttendance] bit NOT NULL,
    [Default] bit NOT NULL,
    [Order] int NOT NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_MatriculationStatus] PRIMARY KEY ([MatriculationStatusID])
);
GO

CREATE TABLE [dbo].[tw_MetaDataGroup] (
    [MetaDataGroupID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [IsSystem] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [Active] bit NOT NULL,
    CONSTRAINT [PK_tw_MetaDataGroup] PRIMARY KEY ([MetaDataGroupID])
);
GO

CREATE TABLE [dbo].[tw_MetaDataGroupItem] (
    [MetaDataGroupItemID] uniqueidentifier NOT NULL,
    [MetaDataGroupID] uniqueidentifier NOT NULL,
    [Title] nvarchar(1000) NOT NULL,
    [Key] nvarchar(500) NULL,
    [Type] nvarchar(50) NOT NULL,
    [PickListType] nvarchar(max) NULL,
    [IsRequired] bit NOT NULL,
    [Order] int NOT NULL,
    [Active] bit NOT NULL,
    [Public] bit NOT NULL,
    [Flex] int NOT NULL,
    [AdditionalText] nvarchar(max) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_MetaDataGroupItem] PRIMARY KEY ([MetaDataGroupItemID])
);
GO

CREATE TABLE [dbo].[tw_MetaDataValue] (
    [MetaDataValueID] uniqueidentifier NOT NULL,
    [ParentID] uniqueidentifier NOT NULL,
    [ParentSystemClassID] int NOT NULL,
    [Key] nvarchar(512) NOT NULL,
    [Value] nvarchar(max) NOT NULL,
    [Type] int NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_MetaDataValue] PRIMARY KEY ([MetaDataValueID])
);
GO

CREATE TABLE [dbo].[tw_MultiPartForm] (
    [MultiPartFormID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [SystemClassID] int NOT NULL,
    [RequireSignature] bit NOT NULL,
    [SignaturesAllowed] nvarchar(50) NOT NULL,
    [PaymentsAllowed] nvarchar(50) NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [ShowLogo] nvarchar(50) NULL,
    [ShowAddress] nvarchar(50) NULL,
    [ShowPageNumbers] bit NOT NULL,
    [IncludeWatermark] bit NOT NULL,
    [ShowHelpUsCoverCosts] bit NOT NULL,
    CONSTRAINT [PK_tw_MultiPartForm] PRIMARY KEY ([MultiPartFormID])
);
GO

CREATE TABLE [dbo].[tw_MultiPartFormInstance] (
    [MultiPartFormInstanceID] uniqueidentifier NOT NULL,
    [MultiPartFormID] uniqueidentifier NOT NULL,
    [Description] nvarchar(1000) NOT NULL,
    [DueDate] nvarchar(50) NULL,
    [StartedOn] nvarchar(50) NULL,
    [CompletedOn] nvarchar(50) NULL,
    [CanceledOn] nvarchar(50) NULL,
    [Signature] nvarchar(1000) NULL,
    [SignatureDate] nvarchar(50) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_MultiPartFormInstance] PRIMARY KEY ([MultiPartFormInstanceID])
);
GO

CREATE TABLE [dbo].[tw_MultiPartFormInstanceData] (
    [MultiPartFormInstanceDataID] uniqueidentifier NOT NULL,
    [MultiPartFormInstanceID] uniqueidentifier NOT NULL,
    [MultiPartFormPageItemID] uniqueidentifier NOT NULL,
    [PropertyName] nvarchar(255) NOT NULL,
    [TextValue] nvarchar(max) NULL,
    [FileValue] varbinary(max) NULL,
    [DisplayText] nvarchar(max) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_MultiPartFormInstanceData] PRIMARY KEY ([MultiPartFormInstanceDataID])
);
GO

CREATE TABLE [dbo].[tw_MultiPartFormInstanceJoinPerson] (
    [MultiPartFormInstanceJoinPersonID] uniqueidentifier NOT NULL,
    [MultiPartFormInstanceID] uniqueidentifier NOT NULL,
    [PersonID] uniqueidentifier NOT NULL,
    [Title] nvarchar(255) NULL,
    [Signature] nvarchar(1000) NULL,
    [SignatureDate] nvarchar(50) NULL,
    [IsOffline] bit NULL,
    [OfflineIsVerified] bit NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_MultiPartFormInstanceJoinPerson] PRIMARY KEY ([MultiPartFormInstanceJoinPersonID])
);
GO

CREATE TABLE [dbo].[tw_MultiPartFormPage] (
    [MultiPartFormPageID] uniqueidentifier NOT NULL,
    [MultiPartFormID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Order] int NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_MultiPartFormPage] PRIMARY KEY ([MultiPartFormPageID])
);
GO

CREATE TABLE [dbo].[tw_MultiPartFormPageItem] (
    [MultiPartFormPageItemID] uniqueidentifier NOT NULL,
    [MultiPartFormPageID] uniqueidentifier NOT NULL,
    [MPFBaseID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [IsRequired] bit NOT NULL,
    [Order] int NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_MultiPartFormPageItem] PRIMARY KEY ([MultiPartFormPageItemID])
);
GO

CREATE TABLE [dbo].[tw_MultiPartFormPageItemData] (
    [MultiPartFormPageItemDataID] uniqueidentifier NOT NULL,
    [MultiPartFormPageItemID] uniqueidentifier NOT NULL,
    [PropertyName] nvarchar(255) NOT NULL,
    [TextValue] nvarchar(max) NULL,
    [FileValue] varbinary(max) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_MultiPartFormPageItemData] PRIMARY KEY ([MultiPartFormPageItemDataID])
);
GO

CREATE TABLE [dbo].[tw_MultiPartFormRequest] (
    [MultiPartFormRequestID] uniqueidentifier NOT NULL,
    [MultiPartFormInstanceID] uniqueidentifier NOT NULL,
    [MultiPartFormRequestBatchID] uniqueidentifier NULL,
    [ParentID] uniqueidentifier NOT NULL,
    [ParentSystemClassID] int NOT NULL,
    [ResponsiblePersonID] uniqueidentifier NULL,
    [IsRequired] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_MultiPartFormRequest] PRIMARY KEY ([MultiPartFormRequestID])
);
GO

CREATE TABLE [dbo].[tw_MultiPartFormRequestBatch] (
    [MultiPartFormRequestBatchID] uniqueidentifier NOT NULL,
    [MultiPartFormID] uniqueidentifier NOT NULL,
    [MultiPartFormRequestBatchTypeID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [PublicDisplayTitle] nvarchar(100) NULL,
    [IsRequired] bit NOT NULL,
    [DueDate] nvarchar(50) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_MultiPartFormRequestBatch] PRIMARY KEY ([MultiPartFormRequestBatchID])
);
GO

CREATE TABLE [dbo].[tw_NotDuplicate] (
    [NotDuplicateID] uniqueidentifier NOT NULL,
    [ParentID] uniqueidentifier NOT NULL,
    [ParentSystemClassID] int NOT NULL,
    [OtherID] uniqueidentifier NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [TwPersonID] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_NotDuplicate] PRIMARY KEY ([NotDuplicateID])
);
GO

CREATE TABLE [dbo].[tw_Note] (
    [NoteID] uniqueidentifier NOT NULL,
    [ParentID] uniqueidentifier NOT NULL,
    [ParentSystemClassID] int NOT NULL,
    [IsDefault] bit NOT NULL,
    [NoteTypeID] uniqueidentifier NOT NULL,
    [NoteText] nvarchar(max) NULL,
    [Sticky] bit NOT NULL,
    [Active] bit NOT NULL,
    [IsPrivate] bit NOT NULL,
    [PrivateRoleName] nvarchar(100) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_Note] PRIMARY KEY ([NoteID])
);
GO

CREATE TABLE [dbo].[tw_NoteType] (
    [NoteTypeID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Default] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_NoteType] PRIMARY KEY ([NoteTypeID])
);
GO

CREATE TABLE [dbo].[tw_Occurrence] (
    [OccurrenceID] uniqueidentifier NOT NULL,
    [ParentID] uniqueidentifier NOT NULL,
    [ParentSystemClassID] int NOT NULL,
    [RecurrenceRuleID] uniqueidentifier NULL,
    [RecurrenceException] bit NOT NULL,
    [Title] nvarchar(max) NULL,
    [Description] nvarchar(max) NULL,
    [BeginDateTime] datetime NOT NULL,
    [EndDateTime] datetime NOT NULL,
    [Status] nvarchar(10) NULL,
    [Cancelled] bit NOT NULL,
    [TemplateID] uniqueidentifier NULL,
    [ContentID] uniqueidentifier NULL,
    [Active] bit NOT NULL,
    [AllDay] bit NOT NULL,
    [Capacity] int NULL,
    [RemoteID] nvarchar(max) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_Occurrence] PRIMARY KEY ([OccurrenceID])
);
GO

CREATE TABLE [dbo].[tw_OutsideAssessment] (
    [OutsideAssessmentID] uniqueidentifier NOT NULL,
    [OutsideCourseID] uniqueidentifier NOT NULL,
    [OutsideTermID] uniqueidentifier NOT NULL,
    [AssessmentDisplay] nvarchar(20) NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_OutsideAssessment] PRIMARY KEY ([OutsideAssessmentID])
);
GO

CREATE TABLE [dbo].[tw_OutsideCourse] (
    [OutsideCourseID] uniqueidentifier NOT NULL,
    [OutsideSuperTermID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [TotalCredits] decimal(9,4) NULL,
    [CourseNumber] nvarchar(20) NULL,
    [ProgramAbbreviation] nvarchar(20) NULL,
    [Order] int NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [DepartmentID] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_OutsideCourse] PRIMARY KEY ([OutsideCourseID])
);
GO

CREATE TABLE [dbo].[tw_OutsideSuperTerm] (
    [OutsideSuperTermID] uniqueidentifier NOT NULL,
    [StudentID] uniqueidentifier NOT NULL,
    [SuperTermID] uniqueidentifier NOT NULL,
    [ProgramID] uniqueidentifier NOT NULL,
    [SchoolName] nvarchar(100) NOT NULL,
    [Abbreviation] nvarchar(50) NULL,
    [IncludeInGPACalculations] bit NOT NULL,
    [GPA] decimal(9,4) NOT NULL,
    [CollegeAdmissionGPA] decimal(9,4) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [WeightedGPA] decimal(9,4) NULL,
    [CollegeAdmissionWeightedGPA] decimal(9,4) NULL,
    CONSTRAINT [PK_tw_OutsideSuperTerm] PRIMARY KEY ([OutsideSuperTermID])
);
GO

CREATE TABLE [dbo].[tw_OutsideTerm] (
    [OutsideTermID] uniqueidentifier NOT NULL,
    [OutsideSuperTermID] uniqueidentifier NOT NULL,
    [BeginDate] nvarchar(50) NULL,
    [EndDate] nvarchar(50) NULL,
    [Abbreviation] nvarchar(10) NOT NULL,
    [Order] int NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_OutsideTerm] PRIMARY KEY ([OutsideTermID])
);
GO

CREATE TABLE [dbo].[tw_Payment] (
    [PaymentID] uniqueidentifier NOT NULL,
    [ParentID] uniqueidentifier NOT NULL,
    [ParentSystemClassID] int NOT NULL,
    [PaymentType] nvarchar(50) NOT NULL,
    [PaymentDate] nvarchar(max) NOT NULL,
    [Amount] money NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [TransactionId] nvarchar(100) NULL,
    CONSTRAINT [PK_tw_Payment] PRIMARY KEY ([PaymentID])
);
GO

CREATE TABLE [dbo].[tw_PaymentAppliedToInvoice] (
    [PaymentAppliedToInvoiceID] uniqueidentifier NOT NULL,
    [InvoiceID] uniqueidentifier NOT NULL,
    [PaymentID] uniqueidentifier NOT NULL,
    [Amount] money NOT NULL,
    [Note] nvarchar(200) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_PaymentAppliedToInvoice] PRIMARY KEY ([PaymentAppliedToInvoiceID])
);
GO

CREATE TABLE [dbo].[tw_PaymentAutoInformationOther] (
    [PaymentAutoInformationOtherID] uniqueidentifier NOT NULL,
    [OtherPaymentType] nvarchar(100) NOT NULL,
    [Name] nvarchar(100) NULL,
    [AccountNumber] nvarchar(max) NULL,
    [Note] nvarchar(max) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_PaymentAutoInformationOther] PRIMARY KEY ([PaymentAutoInformationOtherID])
);
GO

CREATE TABLE [dbo].[tw_PaymentPlan] (
    [PaymentPlanID] uniqueidentifier NOT NULL,
    [FamilyID] uniqueidentifier NOT NULL,
    [ExternalPaymentProfileID] uniqueidentifier NULL,
    [PaymentPlanType] nvarchar(50) NOT NULL,
    [Title] nvarchar(150) NOT NULL,
    [Nickname] nvarchar(50) NULL,
    [NotifyDaysBefore] int NOT NULL,
    [Hidden] bit NOT NULL,
    [Active] bit NOT NULL,
    [IsAutoPayPlan] bit NOT NULL,
    [AutoPayBeginDate] nvarchar(50) NULL,
    [AutoPayEndDate] nvarchar(50) NULL,
    [AutoPayFrequency] nvarchar(50) NULL,
    [AutoPayLastPaymentDate] nvarchar(50) NULL,
    [AutoPayNextPaymentDate] nvarchar(50) NULL,
    [PaymentPlanTemplateID] uniqueidentifier NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [BackupExternalPaymentProfileID] uniqueidentifier NULL,
    [PaymentPlanPolicyID] uniqueidentifier NULL,
    [IsPaidOffline] bit NOT NULL,
    CONSTRAINT [PK_tw_PaymentPlan] PRIMARY KEY ([PaymentPlanID])
);
GO

CREATE TABLE [dbo].[tw_PaymentPlanPolicy] (
    [PaymentPlanPolicyID] uniqueidentifier NOT NULL,
    [Title] nvarchar(150) NOT NULL,
    [AllowOffline] bit NOT NULL,
    [AllowACH] bit NOT NULL,
    [AllowCreditCard] bit NOT NULL,
    [RequireImmediateFullPayment] bit NOT NULL,
    [RequirePaymentMethodInPlace] bit NOT NULL,
    [RequireBackupPaymentMethodInPlace] bit NOT NULL,
    [OfflineFlatFee] money NOT NULL,
    [OfflinePercentage] decimal(5,2) NULL,
    [CreditCardFlatFee] money NOT NULL,
    [CreditCardPercentage] decimal(5,2) NULL,
    [ACHFlatFee] money NOT NULL,
    [ACHPercentage] decimal(5,2) NULL,
    [FeeNotePublic] nvarchar(1000) NULL,
    [FeeNoteInternal] nvarchar(1000) NULL,
    [DefaultTerms] nvarchar(50) NOT NULL,
    [DefaultInvoiceMemo] nvarchar(1000) NULL,
    [Default] bit NOT NULL,
    [Active] bit NOT NULL,
    [IsSystem] bit NOT NULL,
    [CollectionCode] nvarchar(50) NOT NULL,
    [CollectionTimeline] nvarchar(50) NOT NULL,
    [CollectionPer] nvarchar(50) NOT NULL,
    [CollectionTransactionFlatFee] money NOT NULL,
    [CollectionTransactionPercentage] decimal(5,2) NULL,
    [ParentPaymentPlanPolicyID] uniqueidentifier NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [SecondaryPaymentPlanPolicyID] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_PaymentPlanPolicy] PRIMARY KEY ([PaymentPlanPolicyID])
);
GO

CREATE TABLE [dbo].[tw_PaymentSchedule] (
    [PaymentScheduleID] uniqueidentifier NOT NULL,
    [InvoiceID] uniqueidentifier NOT NULL,
    [PaymentDueDate] nvarchar(max) NOT NULL,
    [NotifyDaysBefore] int NOT NULL,
    [AmountDue] money NOT NULL,
    [Note] nvarchar(200) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [LastRemindedDate] nvarchar(50) NULL,
    CONSTRAINT [PK_tw_PaymentSchedule] PRIMARY KEY ([PaymentScheduleID])
);
GO

CREATE TABLE [dbo].[tw_PaymentScheduleTemplate] (
    [PaymentScheduleTemplateID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [TemplateJSON] nvarchar(max) NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_PaymentScheduleTemplate] PRIMARY KEY ([PaymentScheduleTemplateID])
);
GO

CREATE TABLE [dbo].[tw_PaymentSubscription] (
    [PaymentSubscriptionID] uniqueidentifier NOT NULL,
    [ParentID] uniqueidentifier NOT NULL,
    [ParentSystemClassID] int NOT NULL,
    [SubscriptionId] nvarchar(50) NOT NULL,
    [CustomerProfileId] nvarchar(50) NOT NULL,
    [StartDate] nvarchar(50) NOT NULL,
    [Amount] money NOT NULL,
    [IntervalUnits] nvarchar(50) NOT NULL,
    [Length] int NOT NULL,
    [TotalOccurrences] int NOT NULL,
    [CanceledDate] nvarchar(50) NULL,
    [Complete] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_PaymentSubscription] PRIMARY KEY ([PaymentSubscriptionID])
);
GO

CREATE TABLE [dbo].[tw_PaymentTypeAch] (
    [PaymentTypeAchID] uniqueidentifier NOT NULL,
    [PaymentID] uniqueidentifier NOT NULL,
    [BankName] nvarchar(255) NULL,
    [AccountType] nvarchar(50) NULL,
    [NameOnAccount] nvarchar(100) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_PaymentTypeAch] PRIMARY KEY ([PaymentTypeAchID])
);
GO

CREATE TABLE [dbo].[tw_PaymentTypeAdjustment] (
    [PaymentTypeAdjustmentID] uniqueidentifier NOT NULL,
    [PaymentID] uniqueidentifier NOT NULL,
    [AdjustmentAmount] money NOT NULL,
    [ApprovedByPersonID] uniqueidentifier NULL,
    [ApprovedByOther] nvarchar(max) NULL,
    [Reason] nvarchar(max) NULL,
    [Comments] nvarchar(max) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_PaymentTypeAdjustment] PRIMARY KEY ([PaymentTypeAdjustmentID])
);
GO

CREATE TABLE [dbo].[tw_PaymentTypeCash] (
    [PaymentTypeCashID] uniqueidentifier NOT NULL,
    [PaymentID] uniqueidentifier NOT NULL,
    [GivenByName] nvarchar(100) NULL,
    [TakenByName] nvarchar(100) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_PaymentTypeCash] PRIMARY KEY ([PaymentTypeCashID])
);
GO

CREATE TABLE [dbo].[tw_PaymentTypeCheck] (
    [PaymentTypeCheckID] uniqueidentifier NOT NULL,
    [PaymentID] uniqueidentifier NOT NULL,
    [CheckNumber] nvarchar(50) NULL,
    [NameOnCheck] nvarchar(100) NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_PaymentTypeCheck] PRIMARY KEY ([PaymentTypeCheckID])
);
GO

CREATE TABLE [dbo].[tw_PaymentTypeCreditCard] (
    [PaymentTypeCreditCardID] uniqueidentifier NOT NULL,
    [PaymentID] uniqueidentifier NOT NULL,
    [NameOnCard] nvarchar(100) NULL,
    [RecurCode] nvarchar(50) NULL,
    [CardType] varchar(50) NULL,
    [LastFour] nvarchar(4) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_PaymentTypeCreditCard] PRIMARY KEY ([PaymentTypeCreditCardID])
);
GO

CREATE TABLE [dbo].[tw_PaymentTypeExternal] (
    [PaymentTypeExternalID] uniqueidentifier NOT NULL,
    [PaymentID] uniqueidentifier NOT NULL,
    [ExternalPaymentProfileID] uniqueidentifier NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_PaymentTypeExternal] PRIMARY KEY ([PaymentTypeExternalID])
);
GO

CREATE TABLE [dbo].[tw_PaymentTypeOther] (
    [PaymentTypeOtherID] uniqueidentifier NOT NULL,
    [PaymentID] uniqueidentifier NOT NULL,
    [OtherPaymentType] nvarchar(100) NOT NULL,
    [Name] nvarchar(100) NOT NULL,
    [AccountNumber] nvarchar(max) NULL,
    [Note] nvarchar(max) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_PaymentTypeOther] PRIMARY KEY ([PaymentTypeOtherID])
);
GO

CREATE TABLE [dbo].[tw_Permission] (
    [PermissionID] uniqueidentifier NOT NULL,
    [PermissionableID] uniqueidentifier NOT NULL,
    [PermissionCode] nvarchar(50) NOT NULL,
    [FriendlyName] nvarchar(100) NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_Permission] PRIMARY KEY ([PermissionID])
);
GO

CREATE TABLE [dbo].[tw_Permissionable] (
    [PermissionableID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Name] nvarchar(100) NOT NULL,
    [Category] nvarchar(max) NULL,
    [Type] nvarchar(50) NOT NULL,
    [Description] nvarchar(max) NULL,
    [ObjectID] uniqueidentifier NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_Permissionable] PRIMARY KEY ([PermissionableID])
);
GO

CREATE TABLE [dbo].[tw_PermissionJoin] (
    [PermissionJoinID] uniqueidentifier NOT NULL,
    [ParentID] nvarchar(255) NOT NULL,
    [PermissionID] uniqueidentifier NOT NULL,
    [Deny] bit NOT NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_PermissionJoin] PRIMARY KEY ([PermissionJoinID])
);
GO

CREATE TABLE [dbo].[tw_Person] (
    [PersonID] uniqueidentifier NOT NULL,
    [Firstname] nvarchar(50) NOT NULL,
    [MiddleName] nvarchar(50) NOT NULL,
    [Lastname] nvarchar(50) NOT NULL,
    [NamePrefix] nvarchar(50) NOT NULL,
    [NameSuffix] nvarchar(50) NOT NULL,
    [Nickname] nvarchar(50) NULL,
    [Title] nvarchar(100) NOT NULL,
    [BodyHTML] nvarchar(max) NOT NULL,
    [Website] nvarchar(255) NOT NULL,
    [Company] nvarchar(100) NOT NULL,
    [Gender] nvarchar(20) NULL,
    [DateOfBirth] varchar(50) NULL,
    [Ethnicity] nvarchar(50) NULL,
    [HeardAboutID] uniqueidentifier NULL,
    [HeardAboutOther] nvarchar(200) NULL,
    [HeardAboutDate] varchar(50) NULL,
    [MetaDataGroupID] uniqueidentifier NULL,
    [Deceased] bit NOT NULL,
    [MaritalStatus] nvarchar(50) NULL,
    [DoNotSolicit] bit NOT NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [MaidenName] nvarchar(1000) NULL,
    [HideFromPublicDirectories] bit NOT NULL,
    CONSTRAINT [PK_tw_Person] PRIMARY KEY ([PersonID])
);
GO

CREATE TABLE [dbo].[tw_PersonFeedback] (
    [PersonFeedbackID] uniqueidentifier NOT NULL,
    [AssessmentNarrativeID] uniqueidentifier NOT NULL,
    CONSTRAINT [PK_tw_PersonFeedback] PRIMARY KEY ([PersonFeedbackID])
);
GO

CREATE TABLE [dbo].[tw_PersonJoin] (
    [PersonJoinID] uniqueidentifier NOT NULL,
    [PersonID] uniqueidentifier NOT NULL,
    [OtherPersonID] uniqueidentifier NOT NULL,
    [RelativeTypeID] uniqueidentifier NULL,
    [IsEmergency] bit NOT NULL,
    [IsGuardian] bit NOT NULL,
    [CanPickup] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_PersonJoin] PRIMARY KEY ([PersonJoinID])
);
GO

CREATE TABLE [dbo].[tw_PersonUserCode] (
    [PersonUserCodeID] uniqueidentifier NOT NULL,
    [PersonID] uniqueidentifier NOT NULL,
    [UserID] uniqueidentifier NULL,
    [UserCode] nvarchar(50) NOT NULL,
    [RedeemedOn] datetime NULL,
    [Expiration] datetime NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_PersonUserCode] PRIMARY KEY ([PersonUserCodeID])
);
GO

CREATE TABLE [dbo].[tw_PhoneNumber] (
    [PhoneNumberID] uniqueidentifier NOT NULL,
    [Number] nvarchar(50) NOT NULL,
    [Extension] nvarchar(max) NULL,
    [DoNotPublish] bit NOT NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_PhoneNumber] PRIMARY KEY ([PhoneNumberID])
);
GO

CREATE TABLE [dbo].[tw_PhoneNumberJoin] (
    [PhoneNumberJoinID] uniqueidentifier NOT NULL,
    [PhoneNumberID] uniqueidentifier NOT NULL,
    [PhoneNumberTypeID] uniqueidentifier NOT NULL,
    [ParentID] uniqueidentifier NOT NULL,
    [ParentSystemClassID] int NOT NULL,
    [Note] nvarchar(1000) NOT NULL,
    [Emergency] bit NOT NULL,
    [Extension] nvarchar(20) NOT NULL,
    [Default] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_PhoneNumberJoin] PRIMARY KEY ([PhoneNumberJoinID])
);
GO

CREATE TABLE [dbo].[tw_PhoneNumberType] (
    [PhoneNumberTypeID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Default] bit NOT NULL,
    [IsPublic] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_PhoneNumberType] PRIMARY KEY ([PhoneNumberTypeID])
);
GO

CREATE TABLE [dbo].[tw_Picklist] (
    [PicklistID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Description] nvarchar(1000) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_Picklist] PRIMARY KEY ([PicklistID])
);
GO

CREATE TABLE [dbo].[tw_PicklistItem] (
    [PicklistItemID] uniqueidentifier NOT NULL,
    [PicklistID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Value] nvarchar(100) NULL,
    [Order] int NOT NULL,
    [Default] bit NOT NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_PicklistItem] PRIMARY KEY ([PicklistItemID])
);
GO

CREATE TABLE [dbo].[tw_Picture] (
    [PictureID] uniqueidentifier NOT NULL,
    [ParentID] uniqueidentifier NOT NULL,
    [ParentSystemClassID] int NOT NULL,
    [ImageData] varbinary(max) NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_Picture] PRIMARY KEY ([PictureID])
);
GO

CREATE TABLE [dbo].[tw_PortalTab] (
    [PortalTabID] uniqueidentifier NOT NULL,
    [Code] nvarchar(1000) NOT NULL,
    [Title] nvarchar(100) NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_PortalTab] PRIMARY KEY ([PortalTabID])
);
GO

CREATE TABLE [dbo].[tw_Program] (
    [ProgramID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Description] nvarchar(1000) NOT NULL,
    [Abbreviation] varchar(50) NOT NULL,
    [DefaultDegreeTypeID] uniqueidentifier NULL,
    [DefaultCreditTypeID] uniqueidentifier NULL,
    [ParentProgramID] uniqueidentifier NULL,
    [Order] int NOT NULL,
    [UpgradeProgramID] uniqueidentifier NULL,
    [Active] bit NOT NULL,
    [YearsTilGraduation] int NULL,
    [DontIncludeInNewFamilies] bit NULL,
    [DontShowInPortal] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [GradeLevel] int NULL,
    CONSTRAINT [PK_tw_Program] PRIMARY KEY ([ProgramID])
);
GO

CREATE TABLE [dbo].[tw_ProgramGroup] (
    [ProgramGroupID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Description] nvarchar(1000) NOT NULL,
    [Abbreviation] nvarchar(50) NOT NULL,
    [Order] int NOT NULL,
    [ReportDueDate] datetime NULL,
    [ReportGracePeriod] int NOT NULL,
    [ReportMessage] nvarchar(1000) NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [ShowInAttendance] bit NULL,
    CONSTRAINT [PK_tw_ProgramGroup] PRIMARY KEY ([ProgramGroupID])
);
GO

CREATE TABLE [dbo].[tw_ProgramGroupJoinProgram] (
    [ProgramGroupJoinProgramID] uniqueidentifier NOT NULL,
    [ProgramGroupID] uniqueidentifier NOT NULL,
    [ProgramID] uniqueidentifier NOT NULL,
    [Order] int NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ProgramGroupJoinProgram] PRIMARY KEY ([ProgramGroupJoinProgramID])
);
GO

CREATE TABLE [dbo].[tw_ProgramJoinCourse] (
    [ProgramJoinCourseID] uniqueidentifier NOT NULL,
    [ProgramID] uniqueidentifier NOT NULL,
    [CourseID] uniqueidentifier NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ProgramJoinCourse] PRIMARY KEY ([ProgramJoinCourseID])
);
GO

CREATE TABLE [dbo].[tw_Punishment] (
    [PunishmentID] uniqueidentifier NOT NULL,
    [ParentID] uniqueidentifier NOT NULL,
    [ParentSystemClassID] int NOT NULL,
    [PunishmentTypeID] uniqueidentifier NOT NULL,
    [Reason] nvarchar(max) NULL,
    [ClearsViolation] bit NOT NULL,
    [Served] bit NOT NULL,
    [ServedNote] nvarchar(max) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_Punishment] PRIMARY KEY ([PunishmentID])
);
GO

CREATE TABLE [dbo].[tw_PunishmentType] (
    [PunishmentTypeID] uniqueidentifier NOT NULL,
    [Title] nvarchar(max) NOT NULL,
    [ClearsViolation] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_PunishmentType] PRIMARY KEY ([PunishmentTypeID])
);
GO

CREATE TABLE [dbo].[tw_RecurrenceRule] (
    [RecurrenceRuleID] uniqueidentifier NOT NULL,
    [ParentID] uniqueidentifier NOT NULL,
    [ParentSystemClassID] int NOT NULL,
    [BeginDate] datetime NOT NULL,
    [BeginTime] int NOT NULL,
    [EndTime] int NOT NULL,
    [UntilDateTime] datetime NULL,
    [Duration] int NULL,
    [Frequency] nvarchar(50) NOT NULL,
    [Count] int NULL,
    [Interval] int NULL,
    [ByDay] nvarchar(max) NULL,
    [ByMonth] nvarchar(max) NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_RecurrenceRule] PRIMARY KEY ([RecurrenceRuleID])
);
GO

CREATE TABLE [dbo].[tw_ReferenceRequest] (
    [ReferenceRequestID] uniqueidentifier NOT NULL,
    [ReferenceRequestTemplateID] uniqueidentifier NOT NULL,
    [EmailAddress] nvarchar(250) NOT NULL,
    [LeadID] uniqueidentifier NOT NULL,
    [TextEntry] nvarchar(max) NULL,
    [DocumentID] uniqueidentifier NULL,
    [Firstname] nvarchar(100) NULL,
    [Lastname] nvarchar(100) NULL,
    [Institution] nvarchar(100) NULL,
    [Position] nvarchar(100) NULL,
    [FirstAccessedDateTime] datetime NULL,
    [ExpirationDateTime] datetime NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ReferenceRequest] PRIMARY KEY ([ReferenceRequestID])
);
GO

CREATE TABLE [dbo].[tw_ReferenceRequestTemplate] (
    [ReferenceRequestTemplateID] uniqueidentifier NOT NULL,
    [Title] nvarchar(50) NOT NULL,
    [Instructions] nvarchar(max) NOT NULL,
    [ShowTextEntry] bit NOT NULL,
    [ShowDocumentEntry] bit NOT NULL,
    [Active] bit NOT NULL,
    [MetaDataGroupID] uniqueidentifier NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ReferenceRequestTemplate] PRIMARY KEY ([ReferenceRequestTemplateID])
);
GO

CREATE TABLE [dbo].[tw_Registration] (
    [RegistrationID] uniqueidentifier NOT NULL,
    [CourseID] uniqueidentifier NOT NULL,
    [EnrollmentID] uniqueidentifier NOT NULL,
    [CreditTypeID] uniqueidentifier NOT NULL,
    [PercentageOfCredit] decimal(9,4) NULL,
    [OnTranscript] bit NOT NULL,
    [InGPA] bit NOT NULL,
    [IsHonors] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [InCollegeAdmissionGPA] bit NOT NULL,
    [IsRepeat] bit NOT NULL,
    [OnReport] bit NOT NULL,
    [IsWeighted] bit NOT NULL,
    CONSTRAINT [PK_tw_Registration] PRIMARY KEY ([RegistrationID])
);
GO

CREATE TABLE [dbo].[tw_RegistrationJoinAssessmentPeriod] (
    [RegistrationJoinAssessmentPeriodID] uniqueidentifier NOT NULL,
    [AssessmentPeriodID] uniqueidentifier NOT NULL,
    [RegistrationID] uniqueidentifier NOT NULL,
    [AssessmentID] uniqueidentifier NULL,
    [Score] decimal(9,4) NULL,
    [UnpublishedScore] decimal(9,4) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [PercentageEntered] decimal(9,4) NULL,
    CONSTRAINT [PK_tw_RegistrationJoinAssessmentPeriod] PRIMARY KEY ([RegistrationJoinAssessmentPeriodID])
);
GO

CREATE TABLE [dbo].[tw_RegistrationJoinGradebookEntry] (
    [RegistrationJoinGradebookEntryID] uniqueidentifier NOT NULL,
    [RegistrationID] uniqueidentifier NOT NULL,
    [GradebookEntryID] uniqueidentifier NOT NULL,
    [Points] decimal(10,5) NULL,
    [GradebookScaleItemID] uniqueidentifier NULL,
    [OutOfPoints] decimal(10,5) NULL,
    [Percentage] decimal(10,5) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_RegistrationJoinGradebookEntry] PRIMARY KEY ([RegistrationJoinGradebookEntryID])
);
GO

CREATE TABLE [dbo].[tw_RelativeType] (
    [RelativeTypeID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [FemaleTitle] nvarchar(100) NULL,
    [MaleTitle] nvarchar(100) NULL,
    [CounterpartRelativeTypeID] uniqueidentifier NOT NULL,
    [Order] int NOT NULL,
    [IsPublic] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_RelativeType] PRIMARY KEY ([RelativeTypeID])
);
GO

CREATE TABLE [dbo].[tw_Report] (
    [ReportID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [BasedOnReportType] nvarchar(2000) NOT NULL,
    [BasedOnNiceName] nvarchar(100) NOT NULL,
    [UserID] uniqueidentifier NULL,
    [IsPublic] bit NOT NULL,
    [LayoutData] varbinary(max) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_Report] PRIMARY KEY ([ReportID])
);
GO

CREATE TABLE [dbo].[tw_ReportParameterTemplate] (
    [ReportParameterTemplateID] uniqueidentifier NOT NULL,
    [ReportType] nvarchar(1000) NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [UserID] uniqueidentifier NOT NULL,
    [IsPublic] bit NOT NULL,
    [Changes] nvarchar(max) NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ReportParameterTemplate] PRIMARY KEY ([ReportParameterTemplateID])
);
GO

CREATE TABLE [dbo].[tw_Resource] (
    [ResourceID] uniqueidentifier NOT NULL,
    [ResourceTypeID] uniqueidentifier NOT NULL,
    [ContentID] uniqueidentifier NULL,
    [TemplateID] uniqueidentifier NULL,
    [Title] nvarchar(100) NOT NULL,
    [Description] nvarchar(max) NULL,
    [DefaultSetupTime] int NOT NULL,
    [DefaultTeardownTime] int NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_Resource] PRIMARY KEY ([ResourceID])
);
GO

CREATE TABLE [dbo].[tw_ResourceJoinEvent] (
    [ResourceJoinEventID] uniqueidentifier NOT NULL,
    [ResourceID] uniqueidentifier NOT NULL,
    [EventID] uniqueidentifier NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ResourceJoinEvent] PRIMARY KEY ([ResourceJoinEventID])
);
GO

CREATE TABLE [dbo].[tw_ResourceJoinOccurrence] (
    [ResourceJoinOccurrenceID] uniqueidentifier NOT NULL,
    [ResourceID] uniqueidentifier NOT NULL,
    [OccurrenceID] uniqueidentifier NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ResourceJoinOccurrence] PRIMARY KEY ([ResourceJoinOccurrenceID])
);
GO

CREATE TABLE [dbo].[tw_ResourceType] (
    [ResourceTypeID] uniqueidentifier NOT NULL,
    [Color] nvarchar(20) NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Description] nvarchar(1000) NULL,
    [Default] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ResourceType] PRIMARY KEY ([ResourceTypeID])
);
GO

CREATE TABLE [dbo].[tw_Role] (
    [RoleID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [ApplicationRoleCode] nvarchar(50) NOT NULL,
    [Priority] int NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_Role] PRIMARY KEY ([RoleID])
);
GO

CREATE TABLE [dbo].[tw_RuntimeFilterParameterTemplate] (
    [RuntimeFilterParameterTemplateID] uniqueidentifier NOT NULL,
    [FilterID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Changes] nvarchar(max) NOT NULL,
    [IsPublic] bit NOT NULL,
    [UserID] uniqueidentifier NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_RuntimeFilterParameterTemplate] PRIMARY KEY ([RuntimeFilterParameterTemplateID])
);
GO

CREATE TABLE [dbo].[tw_SchoolDay] (
    [SchoolDayID] uniqueidentifier NOT NULL,
    [ParentID] uniqueidentifier NOT NULL,
    [ParentSystemClassID] int NOT NULL,
    [Date] nvarchar(max) NOT NULL,
    [SchoolDayTypeID] uniqueidentifier NOT NULL,
    [Note] nvarchar(max) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_SchoolDay] PRIMARY KEY ([SchoolDayID])
);
GO

CREATE TABLE [dbo].[tw_SchoolDayType] (
    [SchoolDayTypeID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [TakeDailyAttendance] bit NOT NULL,
    [TakeClassAttendance] bit NOT NULL,
    [HalfDay] bit NOT NULL,
    [DayOff] bit NOT NULL,
    [EmployeeWorkDay] bit NOT NULL,
    [Default] bit NOT NULL,
    [IncludeInHoursReport] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_SchoolDayType] PRIMARY KEY ([SchoolDayTypeID])
);
GO

CREATE TABLE [dbo].[tw_SchoolDistrict] (
    [SchoolDistrictID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Description] nvarchar(1000) NULL,
    [Abbreviation] nvarchar(50) NULL,
    [Code] nvarchar(20) NULL,
    [Default] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_SchoolDistrict] PRIMARY KEY ([SchoolDistrictID])
);
GO

CREATE TABLE [dbo].[tw_Setting] (
    [SettingID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Description] nvarchar(1000) NULL,
    [Key] nvarchar(100) NOT NULL,
    [SettingCategory] nvarchar(max) NULL,
    [PickListType] nvarchar(max) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_Setting] PRIMARY KEY ([SettingID])
);
GO

CREATE TABLE [dbo].[tw_SettingValue] (
    [SettingValueID] uniqueidentifier NOT NULL,
    [SettingID] uniqueidentifier NOT NULL,
    [ParentID] nvarchar(100) NOT NULL,
    [ParentType] varchar(50) NOT NULL,
    [Value] nvarchar(255) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_SettingValue] PRIMARY KEY ([SettingValueID])
);
GO

CREATE TABLE [dbo].[tw_SimpleLog] (
    [SimpleLogID] uniqueidentifier NOT NULL,
    [ParentID] uniqueidentifier NOT NULL,
    [ParentSystemClassID] int NOT NULL,
    [Message] nvarchar(max) NOT NULL,
    [LoggedOnDate] nvarchar(50) NOT NULL,
    [ChangedByName] nvarchar(100) NOT NULL,
    [AdditionalData] nvarchar(max) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_SimpleLog] PRIMARY KEY ([SimpleLogID])
);
GO

CREATE TABLE [dbo].[tw_Snippet] (
    [SnippetID] uniqueidentifier NOT NULL,
    [UniqueCode] nvarchar(100) NOT NULL,
    [Html] nvarchar(max) NOT NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_Snippet] PRIMARY KEY ([SnippetID])
);
GO

CREATE TABLE [dbo].[tw_Student] (
    [StudentID] uniqueidentifier NOT NULL,
    [PersonID] uniqueidentifier NOT NULL,
    [StudentIdentification] nvarchar(50) NOT NULL,
    [GovernmentIdentification] nvarchar(50) NULL,
    [ApplicationRoleTypeID] uniqueidentifier NOT NULL,
    [MetaDataGroupID] uniqueidentifier NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [SearchName] nvarchar(max) NULL,
    CONSTRAINT [PK_tw_Student] PRIMARY KEY ([StudentID])
);
GO

-- tw_Student.SearchName is generated by the database (IsDbGenerated): its person's "Firstname
-- Lastname", set as the student is added and again as the person's name changes.
CREATE TRIGGER [dbo].[tw_Student_SearchName] ON [dbo].[tw_Student] AFTER INSERT
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE s SET [SearchName] = p.[Firstname] + ' ' + p.[Lastname]
    FROM [dbo].[tw_Student] s
    INNER JOIN inserted i ON i.[StudentID] = s.[StudentID]
    INNER JOIN [dbo].[tw_Person] p ON p.[PersonID] = s.[PersonID];
END
GO

CREATE TRIGGER [dbo].[tw_Person_StudentSearchName] ON [dbo].[tw_Person] AFTER UPDATE
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE s SET [SearchName] = i.[Firstname] + ' ' + i.[Lastname]
    FROM [dbo].[tw_Student] s
    INNER JOIN inserted i ON i.[PersonID] = s.[PersonID];
END
GO

CREATE TABLE [dbo].[tw_SubRole] (
    [SubRoleID] uniqueidentifier NOT NULL,
    [RoleID] uniqueidentifier NOT NULL,
    [ApplicationRoleTypeID] uniqueidentifier NULL,
    [Title] nvarchar(100) NOT NULL,
    [Priority] int NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_SubRole] PRIMARY KEY ([SubRoleID])
);
GO

CREATE TABLE [dbo].[tw_SuperTerm] (
    [SuperTermID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Description] nvarchar(1000) NULL,
    [Code] nvarchar(50) NOT NULL,
    [BeginDate] nvarchar(max) NOT NULL,
    [EndDate] nvarchar(max) NOT NULL,
    [WorkBeginDate] nvarchar(50) NOT NULL,
    [WorkEndDate] nvarchar(50) NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_SuperTerm] PRIMARY KEY ([SuperTermID])
);
GO

CREATE TABLE [dbo].[tw_SystemClass] (
    [SystemClassID] int NOT NULL,
    [FullyQualifiedTypeName] varchar(255) NOT NULL,
    [Title] varchar(100) NOT NULL,
    CONSTRAINT [PK_tw_SystemClass] PRIMARY KEY ([SystemClassID])
);
GO

CREATE TABLE [dbo].[tw_SystemFilterRuntimeParameterTemplate] (
    [SystemFilterRuntimeParameterTemplateID] uniqueidentifier NOT NULL,
    [SystemFilter] nvarchar(1000) NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Changes] nvarchar(max) NOT NULL,
    [IsPublic] bit NOT NULL,
    [UserID] uniqueidentifier NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_SystemFilterRuntimeParameterTemplate] PRIMARY KEY ([SystemFilterRuntimeParameterTemplateID])
);
GO

CREATE TABLE [dbo].[tw_SystemLog] (
    [SystemLogID] uniqueidentifier NOT NULL,
    [Occurred] datetime NOT NULL,
    [Message] nvarchar(max) NOT NULL,
    [StackTrace] nvarchar(max) NULL,
    [Username] nvarchar(50) NULL,
    CONSTRAINT [PK_tw_SystemLog] PRIMARY KEY ([SystemLogID])
);
GO

CREATE TABLE [dbo].[tw_SystemMessage] (
    [SystemMessageID] uniqueidentifier NOT NULL,
    [Type] nvarchar(100) NOT NULL,
    [ScheduledDate] datetime NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Message] nvarchar(max) NOT NULL,
    [ExpirationDate] nvarchar(50) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_SystemMessage] PRIMARY KEY ([SystemMessageID])
);
GO

CREATE TABLE [dbo].[tw_SystemMessageUser] (
    [SystemMessageUserID] uniqueidentifier NOT NULL,
    [SystemMessageID] uniqueidentifier NOT NULL,
    [UserID] uniqueidentifier NOT NULL,
    [AcknowledgedDate] datetime NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_SystemMessageUser] PRIMARY KEY ([SystemMessageUserID])
);
GO

CREATE TABLE [dbo].[tw_SystemWork] (
    [SystemWorkID] uniqueidentifier NOT NULL,
    [TaskMethod] nvarchar(max) NOT NULL,
    [LastRunDateTime] datetime NULL,
    [NextRunDateTime] datetime NULL,
    [RunIntervalType] nvarchar(50) NOT NULL,
    [RunOn] int NULL,
    [RunAtTime] int NOT NULL,
    [StartDateTime] datetime NULL,
    [EndDateTime] datetime NULL,
    [Manual] bit NOT NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_SystemWork] PRIMARY KEY ([SystemWorkID])
);
GO

CREATE TABLE [dbo].[tw_Tag] (
    [TagID] uniqueidentifier NOT NULL,
    [Name] nvarchar(100) NOT NULL,
    [Active] bit NOT NULL,
    [IsPublic] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_Tag] PRIMARY KEY ([TagID])
);
GO

CREATE TABLE [dbo].[tw_TagGroup] (
    [TagGroupID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Description] nvarchar(max) NOT NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_TagGroup] PRIMARY KEY ([TagGroupID])
);
GO

CREATE TABLE [dbo].[tw_TagGroupJoinTag] (
    [TagGroupJoinTagID] uniqueidentifier NOT NULL,
    [TagGroupID] uniqueidentifier NOT NULL,
    [TagID] uniqueidentifier NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_TagGroupJoinTag] PRIMARY KEY ([TagGroupJoinTagID])
);
GO

CREATE TABLE [dbo].[tw_TagJoin] (
    [TagJoinID] uniqueidentifier NOT NULL,
    [TagID] uniqueidentifier NOT NULL,
    [ParentID] uniqueidentifier NOT NULL,
    [ParentSystemClassID] int NOT NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_TagJoin] PRIMARY KEY ([TagJoinID])
);
GO

CREATE TABLE [dbo].[tw_Task] (
    [TaskID] uniqueidentifier NOT NULL,
    [ParentID] uniqueidentifier NULL,
    [ParentSystemClassID] int NULL,
    [Title] nvarchar(100) NOT NULL,
    [Description] nvarchar(1000) NOT NULL,
    [AssignedUserID] uniqueidentifier NULL,
    [CreatedFromTaskTemplateID] uniqueidentifier NULL,
    [TaskTypeID] uniqueidentifier NULL,
    [DueDateTime] datetime NOT NULL,
    [PriorityLevel] int NOT NULL,
    [IsPrivate] bit NOT NULL,
    [MinutesTillDue] int NOT NULL,
    [IsClosed] bit NOT NULL,
    [ClosedBy] uniqueidentifier NULL,
    [CompletedDateTime] datetime NULL,
    [CancelledDateTime] datetime NULL,
    [EstimatedMinutes] int NULL,
    [TotalMinutes] int NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_Task] PRIMARY KEY ([TaskID])
);
GO

CREATE TABLE [dbo].[tw_TaskGroup] (
    [TaskGroupID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_TaskGroup] PRIMARY KEY ([TaskGroupID])
);
GO

CREATE TABLE [dbo].[tw_TaskGroupJoinTaskTemplate] (
    [TaskGroupJoinTaskTemplateID] uniqueidentifier NOT NULL,
    [TaskGroupID] uniqueidentifier NOT NULL,
    [TaskTemplateID] uniqueidentifier NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_TaskGroupJoinTaskTemplate] PRIMARY KEY ([TaskGroupJoinTaskTemplateID])
);
GO

CREATE TABLE [dbo].[tw_TaskJoin] (
    [TaskJoinID] uniqueidentifier NOT NULL,
    [TaskID] uniqueidentifier NOT NULL,
    [ParentID] uniqueidentifier NOT NULL,
    [ParentSystemClassID] int NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_TaskJoin] PRIMARY KEY ([TaskJoinID])
);
GO

CREATE TABLE [dbo].[tw_TaskTemplate] (
    [TaskTemplateID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [AssignedUserID] uniqueidentifier NULL,
    [Description] nvarchar(1000) NOT NULL,
    [PriorityLevel] int NOT NULL,
    [IsPrivate] bit NOT NULL,
    [MinutesTillDue] int NULL,
    [TaskTypeID] uniqueidentifier NULL,
    [EstimatedMinutes] int NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [NotifyAssignedUser] bit NULL,
    CONSTRAINT [PK_tw_TaskTemplate] PRIMARY KEY ([TaskTemplateID])
);
GO

CREATE TABLE [dbo].[tw_TaskTrigger] (
    [TaskTriggerID] uniqueidentifier NOT NULL,
    [TriggeredTaskTemplateID] uniqueidentifier NOT NULL,
    [FollowupTaskTemplateID] uniqueidentifier NULL,
    [TriggerOnCompletion] bit NOT NULL,
    [IsOptional] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_TaskTrigger] PRIMARY KEY ([TaskTriggerID])
);
GO

CREATE TABLE [dbo].[tw_TaskType] (
    [TaskTypeID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Default] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_TaskType] PRIMARY KEY ([TaskTypeID])
);
GO

CREATE TABLE [dbo].[tw_Teacher] (
    [TeacherID] uniqueidentifier NOT NULL,
    [PersonID] uniqueidentifier NOT NULL,
    [ApplicationRoleTypeID] uniqueidentifier NOT NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_Teacher] PRIMARY KEY ([TeacherID])
);
GO

CREATE TABLE [dbo].[tw_Template] (
    [TemplateID] uniqueidentifier NOT NULL,
    [MetaDataGroupID] uniqueidentifier NULL,
    [TemplateSystemClassID] int NULL,
    [DatasourceID] uniqueidentifier NULL,
    [Title] nvarchar(100) NOT NULL,
    [TemplateText] nvarchar(max) NOT NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_Template] PRIMARY KEY ([TemplateID])
);
GO

CREATE TABLE [dbo].[tw_Term] (
    [TermID] uniqueidentifier NOT NULL,
    [SuperTermID] uniqueidentifier NULL,
    [Title] nvarchar(100) NOT NULL,
    [Description] nvarchar(1000) NOT NULL,
    [Code] varchar(50) NOT NULL,
    [BeginDate] varchar(50) NULL,
    [EndDate] varchar(50) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [TranscriptAbbreviation] nvarchar(50) NOT NULL,
    CONSTRAINT [PK_tw_Term] PRIMARY KEY ([TermID])
);
GO

CREATE TABLE [dbo].[tw_TermJoinProgram] (
    [TermJoinProgramID] uniqueidentifier NOT NULL,
    [TermID] uniqueidentifier NOT NULL,
    [ProgramID] uniqueidentifier NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [Optional] bit NOT NULL,
    [AttendanceHours] nvarchar(max) NULL,
    CONSTRAINT [PK_tw_TermJoinProgram] PRIMARY KEY ([TermJoinProgramID])
);
GO

CREATE TABLE [dbo].[tw_TermJoinProgramJoinPerson] (
    [TermJoinProgramJoinPersonID] uniqueidentifier NOT NULL,
    [TermJoinProgramID] uniqueidentifier NOT NULL,
    [PersonID] uniqueidentifier NOT NULL,
    [ApplicationRoleTypeID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Order] int NOT NULL,
    [Default] bit NOT NULL,
    [Active] bit NOT NULL,
    [ViewReports] bit NOT NULL,
    [EditReports] bit NOT NULL,
    [CanEmailStudents] bit NOT NULL,
    [CanEmailParents] bit NOT NULL,
    [CanTakeAttendance] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_TermJoinProgramJoinPerson] PRIMARY KEY ([TermJoinProgramJoinPersonID])
);
GO

CREATE TABLE [dbo].[tw_ThankYou] (
    [ThankYouID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [DonationType] nvarchar(50) NOT NULL,
    [ThankYouType] nvarchar(50) NOT NULL,
    [CompletedOn] nvarchar(max) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_ThankYou] PRIMARY KEY ([ThankYouID])
);
GO

CREATE TABLE [dbo].[tw_TransactionDetail] (
    [TransactionDetailID] uniqueidentifier NOT NULL,
    [AuthorizedAmount] money NOT NULL,
    [SettledAmount] money NOT NULL,
    [PaymentID] uniqueidentifier NULL,
    [ExternalTransactionID] nvarchar(100) NOT NULL,
    [ExternalReferenceTransactionID] nvarchar(100) NULL,
    [ExternalReferenceTransactionDetailID] uniqueidentifier NULL,
    [ExternalTransactionType] nvarchar(100) NULL,
    [ExternalAccountName] nvarchar(100) NULL,
    [TransactionType] nvarchar(100) NOT NULL,
    [SubmitDateTime] datetime NOT NULL,
    [ResponseCode] nvarchar(50) NULL,
    [AuthCode] nvarchar(50) NULL,
    [AVSResponse] nvarchar(10) NULL,
    [CardCodeResponse] nvarchar(10) NULL,
    [CAVVResponse] nvarchar(10) NULL,
    [InvoiceNumber] nvarchar(50) NULL,
    [RawDetails] nvarchar(max) NULL,
    [ExternalPaymentBatchID] uniqueidentifier NULL,
    [ExternalSystemCode] nvarchar(50) NOT NULL,
    [Resolved] bit NOT NULL,
    [ExternalPaymentProfileID] uniqueidentifier NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [Debris] bit NOT NULL,
    CONSTRAINT [PK_tw_TransactionDetail] PRIMARY KEY ([TransactionDetailID])
);
GO

CREATE TABLE [dbo].[tw_TransactionDetailLog] (
    [TransactionDetailLogID] uniqueidentifier NOT NULL,
    [TransactionDetailID] uniqueidentifier NOT NULL,
    [TransactionStatus] nvarchar(50) NOT NULL,
    [LogDateTime] datetime NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_TransactionDetailLog] PRIMARY KEY ([TransactionDetailLogID])
);
GO

CREATE TABLE [dbo].[tw_TruancyRule] (
    [TruancyRuleID] uniqueidentifier NOT NULL,
    [PunishmentTypeID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Count] int NOT NULL,
    [Order] int NOT NULL,
    [CountOn] nvarchar(50) NOT NULL,
    [AutoCreatePunishment] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_TruancyRule] PRIMARY KEY ([TruancyRuleID])
);
GO

CREATE TABLE [dbo].[tw_TruancyRuleJoinAttendanceStatus] (
    [TruancyRuleJoinAttendanceStatusID] uniqueidentifier NOT NULL,
    [TruancyRuleID] uniqueidentifier NOT NULL,
    [AttendanceStatusID] uniqueidentifier NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_TruancyRuleJoinAttendanceStatus] PRIMARY KEY ([TruancyRuleJoinAttendanceStatusID])
);
GO

CREATE TABLE [dbo].[tw_User] (
    [UserID] uniqueidentifier NOT NULL,
    [PersonID] uniqueidentifier NOT NULL,
    [UserName] nvarchar(255) NOT NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_User] PRIMARY KEY ([UserID])
);
GO

CREATE TABLE [dbo].[tw_UserJoinEmailAccount] (
    [UserJoinEmailAccountID] uniqueidentifier NOT NULL,
    [UserID] uniqueidentifier NOT NULL,
    [EmailAccountID] uniqueidentifier NOT NULL,
    [ReadOnly] bit NOT NULL,
    [Default] bit NOT NULL,
    [CanChangePassword] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_UserJoinEmailAccount] PRIMARY KEY ([UserJoinEmailAccountID])
);
GO

CREATE TABLE [dbo].[tw_UserSingleSignOn] (
    [UserSingleSignOnID] uniqueidentifier NOT NULL,
    [UserID] uniqueidentifier NOT NULL,
    [ProviderName] nvarchar(100) NOT NULL,
    [ProviderID] nvarchar(1000) NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_UserSingleSignOn] PRIMARY KEY ([UserSingleSignOnID])
);
GO

CREATE TABLE [dbo].[tw_Volunteer] (
    [VolunteerID] uniqueidentifier NOT NULL,
    [PersonID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [ApplicationRoleTypeID] uniqueidentifier NOT NULL,
    [AlertsOptOut] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_Volunteer] PRIMARY KEY ([VolunteerID])
);
GO

CREATE TABLE [dbo].[tw_VolunteerEvent] (
    [VolunteerEventID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Description] nvarchar(max) NULL,
    [BeginDateTime] datetime NOT NULL,
    [EndDateTime] datetime NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_VolunteerEvent] PRIMARY KEY ([VolunteerEventID])
);
GO

CREATE TABLE [dbo].[tw_VolunteerSignup] (
    [VolunteerSignupID] uniqueidentifier NOT NULL,
    [VolunteerID] uniqueidentifier NOT NULL,
    [VolunteerWorkRequirementID] uniqueidentifier NULL,
    [ActivityTimeSlotID] uniqueidentifier NOT NULL,
    [OccurrenceID] uniqueidentifier NULL,
    [NumberOfBlocks] int NOT NULL,
    [NumberOfMinutes] int NOT NULL,
    [CompletedOn] datetime NULL,
    [ExcusedOn] datetime NULL,
    [WithdrawnOn] datetime NULL,
    [Notes] nvarchar(1000) NOT NULL,
    [SendAlerts] bit NOT NULL,
    [FirstAlertSent] bit NOT NULL,
    [SecondAlertSent] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_VolunteerSignup] PRIMARY KEY ([VolunteerSignupID])
);
GO

CREATE TABLE [dbo].[tw_VolunteerWorkLog] (
    [VolunteerWorkLogID] uniqueidentifier NOT NULL,
    [VolunteerSignupID] uniqueidentifier NOT NULL,
    [ClockedIn] datetime NULL,
    [ClockedOut] datetime NULL,
    [MinutesWorked] int NOT NULL,
    [WorkCompleted] bit NOT NULL,
    [WorkExcused] bit NOT NULL,
    [SupervisorApproved] bit NOT NULL,
    [ApprovedBy] uniqueidentifier NULL,
    [Notes] nvarchar(1000) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_VolunteerWorkLog] PRIMARY KEY ([VolunteerWorkLogID])
);
GO

CREATE TABLE [dbo].[tw_VolunteerWorkLogMisc] (
    [VolunteerWorkLogMiscID] uniqueidentifier NOT NULL,
    [VolunteerID] uniqueidentifier NOT NULL,
    [ActivityTypeID] uniqueidentifier NULL,
    [ClockedIn] datetime NULL,
    [ClockedOut] datetime NULL,
    [MinutesWorked] int NOT NULL,
    [WorkCompleted] bit NOT NULL,
    [WorkExcused] bit NOT NULL,
    [SupervisorApproved] bit NOT NULL,
    [ApprovedBy] uniqueidentifier NULL,
    [Notes] nvarchar(1000) NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    [VolunteerEventID] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_VolunteerWorkLogMisc] PRIMARY KEY ([VolunteerWorkLogMiscID])
);
GO

CREATE TABLE [dbo].[tw_VolunteerWorkRequirement] (
    [VolunteerWorkRequirementID] uniqueidentifier NOT NULL,
    [VolunteerID] uniqueidentifier NOT NULL,
    [SuperTermID] uniqueidentifier NOT NULL,
    [TermID] uniqueidentifier NULL,
    [HoursRequired] decimal(9,4) NOT NULL,
    [HoursCompleted] decimal(9,4) NOT NULL,
    [CompletedOn] datetime NULL,
    [ExcusedOn] datetime NULL,
    [Notes] nvarchar(1000) NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_VolunteerWorkRequirement] PRIMARY KEY ([VolunteerWorkRequirementID])
);
GO

CREATE TABLE [dbo].[tw_Workflow] (
    [WorkflowID] uniqueidentifier NOT NULL,
    [ParentWorkflowID] uniqueidentifier NULL,
    [NextWorkflowID] uniqueidentifier NULL,
    [WorkflowType] nvarchar(50) NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Description] nvarchar(1000) NOT NULL,
    [IsStateful] bit NOT NULL,
    [CheckpointFilterID] uniqueidentifier NULL,
    [Color] varchar(20) NOT NULL,
    [Order] int NOT NULL,
    [AverageTime] int NOT NULL,
    [Active] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_Workflow] PRIMARY KEY ([WorkflowID])
);
GO

CREATE TABLE [dbo].[tw_WorkflowJoinTaskTemplate] (
    [WorkflowJoinTaskTemplateID] uniqueidentifier NOT NULL,
    [WorkflowID] uniqueidentifier NOT NULL,
    [TaskTemplateID] uniqueidentifier NOT NULL,
    [Order] int NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_WorkflowJoinTaskTemplate] PRIMARY KEY ([WorkflowJoinTaskTemplateID])
);
GO

CREATE TABLE [dbo].[tw_WorkflowState] (
    [WorkflowStateID] uniqueidentifier NOT NULL,
    [WorkflowID] uniqueidentifier NOT NULL,
    [ParentID] uniqueidentifier NOT NULL,
    [ParentSystemClassID] int NOT NULL,
    [Title] nvarchar(100) NULL,
    [StartedDateTime] nvarchar(max) NOT NULL,
    [StartedBy] uniqueidentifier NOT NULL,
    [CompletedDateTime] nvarchar(max) NULL,
    [CompletedBy] uniqueidentifier NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_WorkflowState] PRIMARY KEY ([WorkflowStateID])
);
GO
