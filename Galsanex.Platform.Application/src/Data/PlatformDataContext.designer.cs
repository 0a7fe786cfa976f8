namespace Galsanex.Platform.Application.Data
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System;
	using System.Linq;
	using System.Reflection;

	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="sample_school_database")]
	public partial class PlatformDataContext : System.Data.Linq.DataContext
	{
		
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();
		
    public PlatformDataContext(string connection) : 
        base(connection, mappingSource)
    {
    }
		
    public PlatformDataContext(System.Data.IDbConnection connection) : 
        base(connection, mappingSource)
    {
    }
		
    public PlatformDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
        base(connection, mappingSource)
    {
    }
		
    public PlatformDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
        base(connection, mappingSource)
    {
    }

		public System.Data.Linq.Table<tw_ActivityTemplateTimeSlotTemplate> tw_ActivityTemplateTimeSlotTemplates
		{
			get
			{
				return this.GetTable<tw_ActivityTemplateTimeSlotTemplate>();
			}
		}

		public System.Data.Linq.Table<tw_ActivityType> tw_ActivityTypes
		{
			get
			{
				return this.GetTable<tw_ActivityType>();
			}
		}

		public System.Data.Linq.Table<tw_Alert> tw_Alerts
		{
			get
			{
				return this.GetTable<tw_Alert>();
			}
		}

		public System.Data.Linq.Table<tw_ClientData> tw_ClientDatas
		{
			get
			{
				return this.GetTable<tw_ClientData>();
			}
		}

		public System.Data.Linq.Table<tw_Curricula> tw_Curriculas
		{
			get
			{
				return this.GetTable<tw_Curricula>();
			}
		}

		public System.Data.Linq.Table<tw_CurriculaJoinCourseTemplate> tw_CurriculaJoinCourseTemplates
		{
			get
			{
				return this.GetTable<tw_CurriculaJoinCourseTemplate>();
			}
		}

		public System.Data.Linq.Table<tw_Department> tw_Departments
		{
			get
			{
				return this.GetTable<tw_Department>();
			}
		}

		public System.Data.Linq.Table<tw_ImportMap> tw_ImportMaps
		{
			get
			{
				return this.GetTable<tw_ImportMap>();
			}
		}

		public System.Data.Linq.Table<tw_IPAddressTracking> tw_IPAddressTrackings
		{
			get
			{
				return this.GetTable<tw_IPAddressTracking>();
			}
		}

		public System.Data.Linq.Table<tw_NoteType> tw_NoteTypes
		{
			get
			{
				return this.GetTable<tw_NoteType>();
			}
		}

		public System.Data.Linq.Table<tw_PaymentAppliedToInvoice> tw_PaymentAppliedToInvoices
		{
			get
			{
				return this.GetTable<tw_PaymentAppliedToInvoice>();
			}
		}

		public System.Data.Linq.Table<tw_PaymentTypeCheck> tw_PaymentTypeChecks
		{
			get
			{
				return this.GetTable<tw_PaymentTypeCheck>();
			}
		}

		public System.Data.Linq.Table<tw_Picklist> tw_Picklists
		{
			get
			{
				return this.GetTable<tw_Picklist>();
			}
		}

		public System.Data.Linq.Table<tw_ProgramJoinCourse> tw_ProgramJoinCourses
		{
			get
			{
				return this.GetTable<tw_ProgramJoinCourse>();
			}
		}

		public System.Data.Linq.Table<tw_RecurrenceRule> tw_RecurrenceRules
		{
			get
			{
				return this.GetTable<tw_RecurrenceRule>();
			}
		}

		public System.Data.Linq.Table<tw_ResourceType> tw_ResourceTypes
		{
			get
			{
				return this.GetTable<tw_ResourceType>();
			}
		}

		public System.Data.Linq.Table<tw_SchoolDistrict> tw_SchoolDistricts
		{
			get
			{
				return this.GetTable<tw_SchoolDistrict>();
			}
		}

		public System.Data.Linq.Table<tw_Setting> tw_Settings
		{
			get
			{
				return this.GetTable<tw_Setting>();
			}
		}

		public System.Data.Linq.Table<tw_TagJoin> tw_TagJoins
		{
			get
			{
				return this.GetTable<tw_TagJoin>();
			}
		}

		public System.Data.Linq.Table<tw_TaskGroup> tw_TaskGroups
		{
			get
			{
				return this.GetTable<tw_TaskGroup>();
			}
		}

		public System.Data.Linq.Table<tw_TaskGroupJoinTaskTemplate> tw_TaskGroupJoinTaskTemplates
		{
			get
			{
				return this.GetTable<tw_TaskGroupJoinTaskTemplate>();
			}
		}

		public System.Data.Linq.Table<tw_TaskJoin> tw_TaskJoins
		{
			get
			{
				return this.GetTable<tw_TaskJoin>();
			}
		}

		public System.Data.Linq.Table<tw_TaskTrigger> tw_TaskTriggers
		{
			get
			{
				return this.GetTable<tw_TaskTrigger>();
			}
		}

		public System.Data.Linq.Table<tw_WorkflowJoinTaskTemplate> tw_WorkflowJoinTaskTemplates
		{
			get
			{
				return this.GetTable<tw_WorkflowJoinTaskTemplate>();
			}
		}

		public System.Data.Linq.Table<tw_SystemClass> tw_SystemClasses
		{
			get
			{
				return this.GetTable<tw_SystemClass>();
			}
		}

		public System.Data.Linq.Table<tw_DistributionList> tw_DistributionLists
		{
			get
			{
				return this.GetTable<tw_DistributionList>();
			}
		}

		public System.Data.Linq.Table<tw_DistributionListJoinUser> tw_DistributionListJoinUsers
		{
			get
			{
				return this.GetTable<tw_DistributionListJoinUser>();
			}
		}

		public System.Data.Linq.Table<tw_Workflow> tw_Workflows
		{
			get
			{
				return this.GetTable<tw_Workflow>();
			}
		}

		public System.Data.Linq.Table<tw_PaymentTypeCreditCard> tw_PaymentTypeCreditCards
		{
			get
			{
				return this.GetTable<tw_PaymentTypeCreditCard>();
			}
		}

		public System.Data.Linq.Table<tw_SystemWork> tw_SystemWorks
		{
			get
			{
				return this.GetTable<tw_SystemWork>();
			}
		}

		public System.Data.Linq.Table<tw_PicklistItem> tw_PicklistItems
		{
			get
			{
				return this.GetTable<tw_PicklistItem>();
			}
		}

		public System.Data.Linq.Table<tw_AttendanceJoinPunishment> tw_AttendanceJoinPunishments
		{
			get
			{
				return this.GetTable<tw_AttendanceJoinPunishment>();
			}
		}

		public System.Data.Linq.Table<tw_AttendanceStatusGroupAutoSet> tw_AttendanceStatusGroupAutoSets
		{
			get
			{
				return this.GetTable<tw_AttendanceStatusGroupAutoSet>();
			}
		}

		public System.Data.Linq.Table<tw_FeatureLink> tw_FeatureLinks
		{
			get
			{
				return this.GetTable<tw_FeatureLink>();
			}
		}

		public System.Data.Linq.Table<tw_FeatureProcedure> tw_FeatureProcedures
		{
			get
			{
				return this.GetTable<tw_FeatureProcedure>();
			}
		}

		public System.Data.Linq.Table<tw_FeatureContentFile> tw_FeatureContentFiles
		{
			get
			{
				return this.GetTable<tw_FeatureContentFile>();
			}
		}

		public System.Data.Linq.Table<tw_TruancyRuleJoinAttendanceStatus> tw_TruancyRuleJoinAttendanceStatus
		{
			get
			{
				return this.GetTable<tw_TruancyRuleJoinAttendanceStatus>();
			}
		}

		public System.Data.Linq.Table<tw_PunishmentType> tw_PunishmentTypes
		{
			get
			{
				return this.GetTable<tw_PunishmentType>();
			}
		}

		public System.Data.Linq.Table<tw_FeatureModule> tw_FeatureModules
		{
			get
			{
				return this.GetTable<tw_FeatureModule>();
			}
		}

		public System.Data.Linq.Table<tw_TruancyRule> tw_TruancyRules
		{
			get
			{
				return this.GetTable<tw_TruancyRule>();
			}
		}

		public System.Data.Linq.Table<tw_ApplicationRolePermission> tw_ApplicationRolePermissions
		{
			get
			{
				return this.GetTable<tw_ApplicationRolePermission>();
			}
		}

		public System.Data.Linq.Table<tw_Teacher> tw_Teachers
		{
			get
			{
				return this.GetTable<tw_Teacher>();
			}
		}

		public System.Data.Linq.Table<tw_DepartmentJoinPerson> tw_DepartmentJoinPersons
		{
			get
			{
				return this.GetTable<tw_DepartmentJoinPerson>();
			}
		}

		public System.Data.Linq.Table<tw_CourseJoinTeacher> tw_CourseJoinTeachers
		{
			get
			{
				return this.GetTable<tw_CourseJoinTeacher>();
			}
		}

		public System.Data.Linq.Table<tw_EvaluationMatrixScaleItem> tw_EvaluationMatrixScaleItems
		{
			get
			{
				return this.GetTable<tw_EvaluationMatrixScaleItem>();
			}
		}

		public System.Data.Linq.Table<tw_AssessmentNarrativeType> tw_AssessmentNarrativeTypes
		{
			get
			{
				return this.GetTable<tw_AssessmentNarrativeType>();
			}
		}

		public System.Data.Linq.Table<tw_AddressJoin> tw_AddressJoins
		{
			get
			{
				return this.GetTable<tw_AddressJoin>();
			}
		}

		public System.Data.Linq.Table<tw_PhoneNumberJoin> tw_PhoneNumberJoins
		{
			get
			{
				return this.GetTable<tw_PhoneNumberJoin>();
			}
		}

		public System.Data.Linq.Table<tw_DegreeType> tw_DegreeTypes
		{
			get
			{
				return this.GetTable<tw_DegreeType>();
			}
		}

		public System.Data.Linq.Table<tw_ContactType> tw_ContactTypes
		{
			get
			{
				return this.GetTable<tw_ContactType>();
			}
		}

		public System.Data.Linq.Table<tw_TaskType> tw_TaskTypes
		{
			get
			{
				return this.GetTable<tw_TaskType>();
			}
		}

		public System.Data.Linq.Table<tw_CourseTemplateJoinTeacher> tw_CourseTemplateJoinTeachers
		{
			get
			{
				return this.GetTable<tw_CourseTemplateJoinTeacher>();
			}
		}

		public System.Data.Linq.Table<tw_DonorProfileJoin> tw_DonorProfileJoins
		{
			get
			{
				return this.GetTable<tw_DonorProfileJoin>();
			}
		}

		public System.Data.Linq.Table<tw_SettingValue> tw_SettingValues
		{
			get
			{
				return this.GetTable<tw_SettingValue>();
			}
		}

		public System.Data.Linq.Table<tw_VolunteerWorkRequirement> tw_VolunteerWorkRequirements
		{
			get
			{
				return this.GetTable<tw_VolunteerWorkRequirement>();
			}
		}

		public System.Data.Linq.Table<tw_PaymentTypeCash> tw_PaymentTypeCashes
		{
			get
			{
				return this.GetTable<tw_PaymentTypeCash>();
			}
		}

		public System.Data.Linq.Table<tw_PaymentTypeOther> tw_PaymentTypeOthers
		{
			get
			{
				return this.GetTable<tw_PaymentTypeOther>();
			}
		}

		public System.Data.Linq.Table<tw_PaymentAutoInformationOther> tw_PaymentAutoInformationOthers
		{
			get
			{
				return this.GetTable<tw_PaymentAutoInformationOther>();
			}
		}

		public System.Data.Linq.Table<tw_ClientTypeMap> tw_ClientTypeMaps
		{
			get
			{
				return this.GetTable<tw_ClientTypeMap>();
			}
		}

		public System.Data.Linq.Table<tw_ApplicationRoleType> tw_ApplicationRoleTypes
		{
			get
			{
				return this.GetTable<tw_ApplicationRoleType>();
			}
		}

		public System.Data.Linq.Table<tw_AttendanceStatus> tw_AttendanceStatus
		{
			get
			{
				return this.GetTable<tw_AttendanceStatus>();
			}
		}

		public System.Data.Linq.Table<tw_Punishment> tw_Punishments
		{
			get
			{
				return this.GetTable<tw_Punishment>();
			}
		}

		public System.Data.Linq.Table<tw_PaymentTypeAdjustment> tw_PaymentTypeAdjustments
		{
			get
			{
				return this.GetTable<tw_PaymentTypeAdjustment>();
			}
		}

		public System.Data.Linq.Table<tw_AddressType> tw_AddressTypes
		{
			get
			{
				return this.GetTable<tw_AddressType>();
			}
		}

		public System.Data.Linq.Table<tw_EmailType> tw_EmailTypes
		{
			get
			{
				return this.GetTable<tw_EmailType>();
			}
		}

		public System.Data.Linq.Table<tw_PhoneNumberType> tw_PhoneNumberTypes
		{
			get
			{
				return this.GetTable<tw_PhoneNumberType>();
			}
		}

		public System.Data.Linq.Table<tw_UserJoinEmailAccount> tw_UserJoinEmailAccounts
		{
			get
			{
				return this.GetTable<tw_UserJoinEmailAccount>();
			}
		}

		public System.Data.Linq.Table<tw_PhoneNumber> tw_PhoneNumbers
		{
			get
			{
				return this.GetTable<tw_PhoneNumber>();
			}
		}

		public System.Data.Linq.Table<tw_FeatureNote> tw_FeatureNotes
		{
			get
			{
				return this.GetTable<tw_FeatureNote>();
			}
		}

		public System.Data.Linq.Table<tw_AssessmentNarrativeTemplate> tw_AssessmentNarrativeTemplates
		{
			get
			{
				return this.GetTable<tw_AssessmentNarrativeTemplate>();
			}
		}

		public System.Data.Linq.Table<tw_AssessmentNarrative> tw_AssessmentNarratives
		{
			get
			{
				return this.GetTable<tw_AssessmentNarrative>();
			}
		}

		public System.Data.Linq.Table<tw_PaymentScheduleTemplate> tw_PaymentScheduleTemplates
		{
			get
			{
				return this.GetTable<tw_PaymentScheduleTemplate>();
			}
		}

		public System.Data.Linq.Table<tw_Resource> tw_Resources
		{
			get
			{
				return this.GetTable<tw_Resource>();
			}
		}

		public System.Data.Linq.Table<tw_Email> tw_Emails
		{
			get
			{
				return this.GetTable<tw_Email>();
			}
		}

		public System.Data.Linq.Table<tw_ActivityLog> tw_ActivityLogs
		{
			get
			{
				return this.GetTable<tw_ActivityLog>();
			}
		}

		public System.Data.Linq.Table<tw_HistoryLog> tw_HistoryLogs
		{
			get
			{
				return this.GetTable<tw_HistoryLog>();
			}
		}

		public System.Data.Linq.Table<tw_SystemLog> tw_SystemLogs
		{
			get
			{
				return this.GetTable<tw_SystemLog>();
			}
		}

		public System.Data.Linq.Table<tw_Alumnus> tw_Alumnus
		{
			get
			{
				return this.GetTable<tw_Alumnus>();
			}
		}

		public System.Data.Linq.Table<tw_Attendance> tw_Attendances
		{
			get
			{
				return this.GetTable<tw_Attendance>();
			}
		}

		public System.Data.Linq.Table<tw_FeatureVersion> tw_FeatureVersions
		{
			get
			{
				return this.GetTable<tw_FeatureVersion>();
			}
		}

		public System.Data.Linq.Table<tw_HolidayList> tw_HolidayLists
		{
			get
			{
				return this.GetTable<tw_HolidayList>();
			}
		}

		public System.Data.Linq.Table<tw_SchoolDay> tw_SchoolDays
		{
			get
			{
				return this.GetTable<tw_SchoolDay>();
			}
		}

		public System.Data.Linq.Table<tw_WorkflowState> tw_WorkflowStates
		{
			get
			{
				return this.GetTable<tw_WorkflowState>();
			}
		}

		public System.Data.Linq.Table<tw_ClassOf> tw_ClassOfs
		{
			get
			{
				return this.GetTable<tw_ClassOf>();
			}
		}

		public System.Data.Linq.Table<tw_BlockSchedule> tw_BlockSchedules
		{
			get
			{
				return this.GetTable<tw_BlockSchedule>();
			}
		}

		public System.Data.Linq.Table<tw_DocumentAccessLog> tw_DocumentAccessLogs
		{
			get
			{
				return this.GetTable<tw_DocumentAccessLog>();
			}
		}

		public System.Data.Linq.Table<tw_DocumentJoin> tw_DocumentJoins
		{
			get
			{
				return this.GetTable<tw_DocumentJoin>();
			}
		}

		public System.Data.Linq.Table<tw_DocumentMetaData> tw_DocumentMetaDatas
		{
			get
			{
				return this.GetTable<tw_DocumentMetaData>();
			}
		}

		public System.Data.Linq.Table<tw_DocumentVersion> tw_DocumentVersions
		{
			get
			{
				return this.GetTable<tw_DocumentVersion>();
			}
		}

		public System.Data.Linq.Table<tw_ImportResultType> tw_ImportResultTypes
		{
			get
			{
				return this.GetTable<tw_ImportResultType>();
			}
		}

		public System.Data.Linq.Table<tw_ImportType> tw_ImportTypes
		{
			get
			{
				return this.GetTable<tw_ImportType>();
			}
		}

		public System.Data.Linq.Table<tw_ImportLog> tw_ImportLogs
		{
			get
			{
				return this.GetTable<tw_ImportLog>();
			}
		}

		public System.Data.Linq.Table<tw_ImportLogLineItem> tw_ImportLogLineItems
		{
			get
			{
				return this.GetTable<tw_ImportLogLineItem>();
			}
		}

		public System.Data.Linq.Table<tw_Note> tw_Notes
		{
			get
			{
				return this.GetTable<tw_Note>();
			}
		}

		public System.Data.Linq.Table<tw_UserSingleSignOn> tw_UserSingleSignOns
		{
			get
			{
				return this.GetTable<tw_UserSingleSignOn>();
			}
		}

		public System.Data.Linq.Table<tw_ImportLogMap> tw_ImportLogMaps
		{
			get
			{
				return this.GetTable<tw_ImportLogMap>();
			}
		}

		public System.Data.Linq.Table<tw_Contact> tw_Contacts
		{
			get
			{
				return this.GetTable<tw_Contact>();
			}
		}

		public System.Data.Linq.Table<tw_Guardian> tw_Guardians
		{
			get
			{
				return this.GetTable<tw_Guardian>();
			}
		}

		public System.Data.Linq.Table<tw_ImportColumnMapItem> tw_ImportColumnMapItems
		{
			get
			{
				return this.GetTable<tw_ImportColumnMapItem>();
			}
		}

		public System.Data.Linq.Table<tw_ImportColumnMap> tw_ImportColumnMaps
		{
			get
			{
				return this.GetTable<tw_ImportColumnMap>();
			}
		}

		public System.Data.Linq.Table<tw_ImportLogLineItemAction> tw_ImportLogLineItemActions
		{
			get
			{
				return this.GetTable<tw_ImportLogLineItemAction>();
			}
		}

		public System.Data.Linq.Table<tw_Tag> tw_Tags
		{
			get
			{
				return this.GetTable<tw_Tag>();
			}
		}

		public System.Data.Linq.Table<tw_DonationTemplateGivingLevel> tw_DonationTemplateGivingLevels
		{
			get
			{
				return this.GetTable<tw_DonationTemplateGivingLevel>();
			}
		}

		public System.Data.Linq.Table<tw_HeardAbout> tw_HeardAbouts
		{
			get
			{
				return this.GetTable<tw_HeardAbout>();
			}
		}

		public System.Data.Linq.Table<tw_NotDuplicate> tw_NotDuplicates
		{
			get
			{
				return this.GetTable<tw_NotDuplicate>();
			}
		}

		public System.Data.Linq.Table<tw_GradebookScaleItem> tw_GradebookScaleItems
		{
			get
			{
				return this.GetTable<tw_GradebookScaleItem>();
			}
		}

		public System.Data.Linq.Table<tw_GradebookScaleItemTemplate> tw_GradebookScaleItemTemplates
		{
			get
			{
				return this.GetTable<tw_GradebookScaleItemTemplate>();
			}
		}

		public System.Data.Linq.Table<tw_GradebookSpecialNotationItem> tw_GradebookSpecialNotationItems
		{
			get
			{
				return this.GetTable<tw_GradebookSpecialNotationItem>();
			}
		}

		public System.Data.Linq.Table<tw_GradebookCategory> tw_GradebookCategories
		{
			get
			{
				return this.GetTable<tw_GradebookCategory>();
			}
		}

		public System.Data.Linq.Table<tw_SuperTerm> tw_SuperTerms
		{
			get
			{
				return this.GetTable<tw_SuperTerm>();
			}
		}

		public System.Data.Linq.Table<tw_ThankYou> tw_ThankYous
		{
			get
			{
				return this.GetTable<tw_ThankYou>();
			}
		}

		public System.Data.Linq.Table<tw_Company> tw_Companies
		{
			get
			{
				return this.GetTable<tw_Company>();
			}
		}

		public System.Data.Linq.Table<tw_RelativeType> tw_RelativeTypes
		{
			get
			{
				return this.GetTable<tw_RelativeType>();
			}
		}

		public System.Data.Linq.Table<tw_ExportMapColumn> tw_ExportMapColumns
		{
			get
			{
				return this.GetTable<tw_ExportMapColumn>();
			}
		}

		public System.Data.Linq.Table<tw_DonationCampaign> tw_DonationCampaigns
		{
			get
			{
				return this.GetTable<tw_DonationCampaign>();
			}
		}

		public System.Data.Linq.Table<tw_DocumentType> tw_DocumentTypes
		{
			get
			{
				return this.GetTable<tw_DocumentType>();
			}
		}

		public System.Data.Linq.Table<tw_ExportMap> tw_ExportMaps
		{
			get
			{
				return this.GetTable<tw_ExportMap>();
			}
		}

		public System.Data.Linq.Table<tw_Report> tw_Reports
		{
			get
			{
				return this.GetTable<tw_Report>();
			}
		}

		public System.Data.Linq.Table<tw_Feature> tw_Features
		{
			get
			{
				return this.GetTable<tw_Feature>();
			}
		}

		public System.Data.Linq.Table<tw_GradebookStudentProgressItem> tw_GradebookStudentProgressItems
		{
			get
			{
				return this.GetTable<tw_GradebookStudentProgressItem>();
			}
		}

		public System.Data.Linq.Table<tw_Employee> tw_Employees
		{
			get
			{
				return this.GetTable<tw_Employee>();
			}
		}

		public System.Data.Linq.Table<tw_CalendarFeed> tw_CalendarFeeds
		{
			get
			{
				return this.GetTable<tw_CalendarFeed>();
			}
		}

		public System.Data.Linq.Table<tw_CalendarFeedJoinCalendar> tw_CalendarFeedJoinCalendars
		{
			get
			{
				return this.GetTable<tw_CalendarFeedJoinCalendar>();
			}
		}

		public System.Data.Linq.Table<tw_CalendarJoinApplicationRoleType> tw_CalendarJoinApplicationRoleTypes
		{
			get
			{
				return this.GetTable<tw_CalendarJoinApplicationRoleType>();
			}
		}

		public System.Data.Linq.Table<tw_CalendarJoinEvent> tw_CalendarJoinEvents
		{
			get
			{
				return this.GetTable<tw_CalendarJoinEvent>();
			}
		}

		public System.Data.Linq.Table<tw_Template> tw_Templates
		{
			get
			{
				return this.GetTable<tw_Template>();
			}
		}

		public System.Data.Linq.Table<tw_InquiryTemplate> tw_InquiryTemplates
		{
			get
			{
				return this.GetTable<tw_InquiryTemplate>();
			}
		}

		public System.Data.Linq.Table<tw_GradebookStudentProgressCategory> tw_GradebookStudentProgressCategories
		{
			get
			{
				return this.GetTable<tw_GradebookStudentProgressCategory>();
			}
		}

		public System.Data.Linq.Table<tw_SystemMessageUser> tw_SystemMessageUsers
		{
			get
			{
				return this.GetTable<tw_SystemMessageUser>();
			}
		}

		public System.Data.Linq.Table<tw_Picture> tw_Pictures
		{
			get
			{
				return this.GetTable<tw_Picture>();
			}
		}

		public System.Data.Linq.Table<tw_Snippet> tw_Snippets
		{
			get
			{
				return this.GetTable<tw_Snippet>();
			}
		}

		public System.Data.Linq.Table<tw_PortalTab> tw_PortalTabs
		{
			get
			{
				return this.GetTable<tw_PortalTab>();
			}
		}

		public System.Data.Linq.Table<tw_LeadStatusType> tw_LeadStatusTypes
		{
			get
			{
				return this.GetTable<tw_LeadStatusType>();
			}
		}

		public System.Data.Linq.Table<tw_CourseJoinPerson> tw_CourseJoinPersons
		{
			get
			{
				return this.GetTable<tw_CourseJoinPerson>();
			}
		}

		public System.Data.Linq.Table<tw_LeadWorkflowConfigurationJoinLeadPhase> tw_LeadWorkflowConfigurationJoinLeadPhases
		{
			get
			{
				return this.GetTable<tw_LeadWorkflowConfigurationJoinLeadPhase>();
			}
		}

		public System.Data.Linq.Table<tw_LeadStatus> tw_LeadStatus
		{
			get
			{
				return this.GetTable<tw_LeadStatus>();
			}
		}

		public System.Data.Linq.Table<tw_LeadWorkflowConfigurationJoinLeadStatus> tw_LeadWorkflowConfigurationJoinLeadStatus
		{
			get
			{
				return this.GetTable<tw_LeadWorkflowConfigurationJoinLeadStatus>();
			}
		}

		public System.Data.Linq.Table<tw_LeadPhase> tw_LeadPhases
		{
			get
			{
				return this.GetTable<tw_LeadPhase>();
			}
		}

		public System.Data.Linq.Table<tw_LeadStatusLog> tw_LeadStatusLogs
		{
			get
			{
				return this.GetTable<tw_LeadStatusLog>();
			}
		}

		public System.Data.Linq.Table<tw_LeadStatusReason> tw_LeadStatusReasons
		{
			get
			{
				return this.GetTable<tw_LeadStatusReason>();
			}
		}

		public System.Data.Linq.Table<tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate> tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplates
		{
			get
			{
				return this.GetTable<tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate>();
			}
		}

		public System.Data.Linq.Table<tw_GradebookStudentProgressItemEntry> tw_GradebookStudentProgressItemEntries
		{
			get
			{
				return this.GetTable<tw_GradebookStudentProgressItemEntry>();
			}
		}

		public System.Data.Linq.Table<tw_RegistrationJoinGradebookEntry> tw_RegistrationJoinGradebookEntries
		{
			get
			{
				return this.GetTable<tw_RegistrationJoinGradebookEntry>();
			}
		}

		public System.Data.Linq.Table<tw_GradebookScaleTemplate> tw_GradebookScaleTemplates
		{
			get
			{
				return this.GetTable<tw_GradebookScaleTemplate>();
			}
		}

		public System.Data.Linq.Table<tw_Gradebook> tw_Gradebooks
		{
			get
			{
				return this.GetTable<tw_Gradebook>();
			}
		}

		public System.Data.Linq.Table<tw_LeadInquiry> tw_LeadInquiries
		{
			get
			{
				return this.GetTable<tw_LeadInquiry>();
			}
		}

		public System.Data.Linq.Table<tw_ChartBundleJoinChart> tw_ChartBundleJoinCharts
		{
			get
			{
				return this.GetTable<tw_ChartBundleJoinChart>();
			}
		}

		public System.Data.Linq.Table<tw_Chart> tw_Charts
		{
			get
			{
				return this.GetTable<tw_Chart>();
			}
		}

		public System.Data.Linq.Table<tw_ChartBundle> tw_ChartBundles
		{
			get
			{
				return this.GetTable<tw_ChartBundle>();
			}
		}

		public System.Data.Linq.Table<tw_ChartBundleJoinApplicationRoleType> tw_ChartBundleJoinApplicationRoleTypes
		{
			get
			{
				return this.GetTable<tw_ChartBundleJoinApplicationRoleType>();
			}
		}

		public System.Data.Linq.Table<tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow> tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflows
		{
			get
			{
				return this.GetTable<tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow>();
			}
		}

		public System.Data.Linq.Table<tw_ChartDataColumn> tw_ChartDataColumns
		{
			get
			{
				return this.GetTable<tw_ChartDataColumn>();
			}
		}

		public System.Data.Linq.Table<tw_ChartDateRange> tw_ChartDateRanges
		{
			get
			{
				return this.GetTable<tw_ChartDateRange>();
			}
		}

		public System.Data.Linq.Table<tw_MultiPartFormPage> tw_MultiPartFormPages
		{
			get
			{
				return this.GetTable<tw_MultiPartFormPage>();
			}
		}

		public System.Data.Linq.Table<tw_MultiPartFormPageItemData> tw_MultiPartFormPageItemDatas
		{
			get
			{
				return this.GetTable<tw_MultiPartFormPageItemData>();
			}
		}

		public System.Data.Linq.Table<tw_MultiPartFormInstanceData> tw_MultiPartFormInstanceDatas
		{
			get
			{
				return this.GetTable<tw_MultiPartFormInstanceData>();
			}
		}

		public System.Data.Linq.Table<tw_MultiPartFormRequest> tw_MultiPartFormRequests
		{
			get
			{
				return this.GetTable<tw_MultiPartFormRequest>();
			}
		}

		public System.Data.Linq.Table<tw_ActivityTemplate> tw_ActivityTemplates
		{
			get
			{
				return this.GetTable<tw_ActivityTemplate>();
			}
		}

		public System.Data.Linq.Table<tw_VolunteerWorkLog> tw_VolunteerWorkLogs
		{
			get
			{
				return this.GetTable<tw_VolunteerWorkLog>();
			}
		}

		public System.Data.Linq.Table<tw_MailMerge> tw_MailMerges
		{
			get
			{
				return this.GetTable<tw_MailMerge>();
			}
		}

		public System.Data.Linq.Table<tw_AttendanceStatusGroup> tw_AttendanceStatusGroups
		{
			get
			{
				return this.GetTable<tw_AttendanceStatusGroup>();
			}
		}

		public System.Data.Linq.Table<tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod> tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriods
		{
			get
			{
				return this.GetTable<tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod>();
			}
		}

		public System.Data.Linq.Table<tw_HealthCondition> tw_HealthConditions
		{
			get
			{
				return this.GetTable<tw_HealthCondition>();
			}
		}

		public System.Data.Linq.Table<tw_HealthInfo> tw_HealthInfos
		{
			get
			{
				return this.GetTable<tw_HealthInfo>();
			}
		}

		public System.Data.Linq.Table<tw_HealthMedicationCategory> tw_HealthMedicationCategories
		{
			get
			{
				return this.GetTable<tw_HealthMedicationCategory>();
			}
		}

		public System.Data.Linq.Table<tw_HealthCareProvider> tw_HealthCareProviders
		{
			get
			{
				return this.GetTable<tw_HealthCareProvider>();
			}
		}

		public System.Data.Linq.Table<tw_HealthPermission> tw_HealthPermissions
		{
			get
			{
				return this.GetTable<tw_HealthPermission>();
			}
		}

		public System.Data.Linq.Table<tw_HealthConditionJoinHealthInfo> tw_HealthConditionJoinHealthInfos
		{
			get
			{
				return this.GetTable<tw_HealthConditionJoinHealthInfo>();
			}
		}

		public System.Data.Linq.Table<tw_HealthMedicationCategoryJoinHealthInfo> tw_HealthMedicationCategoryJoinHealthInfos
		{
			get
			{
				return this.GetTable<tw_HealthMedicationCategoryJoinHealthInfo>();
			}
		}

		public System.Data.Linq.Table<tw_HealthPermissionJoinHealthInfo> tw_HealthPermissionJoinHealthInfos
		{
			get
			{
				return this.GetTable<tw_HealthPermissionJoinHealthInfo>();
			}
		}

		public System.Data.Linq.Table<tw_ActivityTimeSlot> tw_ActivityTimeSlots
		{
			get
			{
				return this.GetTable<tw_ActivityTimeSlot>();
			}
		}

		public System.Data.Linq.Table<tw_Volunteer> tw_Volunteers
		{
			get
			{
				return this.GetTable<tw_Volunteer>();
			}
		}

		public System.Data.Linq.Table<tw_VolunteerSignup> tw_VolunteerSignups
		{
			get
			{
				return this.GetTable<tw_VolunteerSignup>();
			}
		}

		public System.Data.Linq.Table<tw_MultiPartFormRequestBatch> tw_MultiPartFormRequestBatches
		{
			get
			{
				return this.GetTable<tw_MultiPartFormRequestBatch>();
			}
		}

		public System.Data.Linq.Table<tw_MultiPartFormPageItem> tw_MultiPartFormPageItems
		{
			get
			{
				return this.GetTable<tw_MultiPartFormPageItem>();
			}
		}

		public System.Data.Linq.Table<tw_Activity> tw_Activities
		{
			get
			{
				return this.GetTable<tw_Activity>();
			}
		}

		public System.Data.Linq.Table<tw_VolunteerEvent> tw_VolunteerEvents
		{
			get
			{
				return this.GetTable<tw_VolunteerEvent>();
			}
		}

		public System.Data.Linq.Table<tw_TermJoinProgramJoinPerson> tw_TermJoinProgramJoinPersons
		{
			get
			{
				return this.GetTable<tw_TermJoinProgramJoinPerson>();
			}
		}

		public System.Data.Linq.Table<tw_MultiPartFormInstance> tw_MultiPartFormInstances
		{
			get
			{
				return this.GetTable<tw_MultiPartFormInstance>();
			}
		}

		public System.Data.Linq.Table<tw_MetaDataValue> tw_MetaDataValues
		{
			get
			{
				return this.GetTable<tw_MetaDataValue>();
			}
		}

		public System.Data.Linq.Table<tw_SystemMessage> tw_SystemMessages
		{
			get
			{
				return this.GetTable<tw_SystemMessage>();
			}
		}

		public System.Data.Linq.Table<tw_Calendar> tw_Calendars
		{
			get
			{
				return this.GetTable<tw_Calendar>();
			}
		}

		public System.Data.Linq.Table<tw_EmailAddress> tw_EmailAddresses
		{
			get
			{
				return this.GetTable<tw_EmailAddress>();
			}
		}

		public System.Data.Linq.Table<tw_ResourceJoinEvent> tw_ResourceJoinEvents
		{
			get
			{
				return this.GetTable<tw_ResourceJoinEvent>();
			}
		}

		public System.Data.Linq.Table<tw_ResourceJoinOccurrence> tw_ResourceJoinOccurrences
		{
			get
			{
				return this.GetTable<tw_ResourceJoinOccurrence>();
			}
		}

		public System.Data.Linq.Table<tw_MetaDataGroupItem> tw_MetaDataGroupItems
		{
			get
			{
				return this.GetTable<tw_MetaDataGroupItem>();
			}
		}

		public System.Data.Linq.Table<tw_PersonUserCode> tw_PersonUserCodes
		{
			get
			{
				return this.GetTable<tw_PersonUserCode>();
			}
		}

		public System.Data.Linq.Table<tw_User> tw_Users
		{
			get
			{
				return this.GetTable<tw_User>();
			}
		}

		public System.Data.Linq.Table<tw_LeadJoinPerson> tw_LeadJoinPersons
		{
			get
			{
				return this.GetTable<tw_LeadJoinPerson>();
			}
		}

		public System.Data.Linq.Table<tw_LeadApplication> tw_LeadApplications
		{
			get
			{
				return this.GetTable<tw_LeadApplication>();
			}
		}

		public System.Data.Linq.Table<tw_LeadEnrollmentConfigurationJoinProgram> tw_LeadEnrollmentConfigurationJoinPrograms
		{
			get
			{
				return this.GetTable<tw_LeadEnrollmentConfigurationJoinProgram>();
			}
		}

		public System.Data.Linq.Table<tw_LeadContract> tw_LeadContracts
		{
			get
			{
				return this.GetTable<tw_LeadContract>();
			}
		}

		public System.Data.Linq.Table<tw_MetaDataGroup> tw_MetaDataGroups
		{
			get
			{
				return this.GetTable<tw_MetaDataGroup>();
			}
		}

		public System.Data.Linq.Table<tw_LeadEnrollmentConfiguration> tw_LeadEnrollmentConfigurations
		{
			get
			{
				return this.GetTable<tw_LeadEnrollmentConfiguration>();
			}
		}

		public System.Data.Linq.Table<tw_AdmissionDetail> tw_AdmissionDetails
		{
			get
			{
				return this.GetTable<tw_AdmissionDetail>();
			}
		}

		public System.Data.Linq.Table<tw_FilterCondition> tw_FilterConditions
		{
			get
			{
				return this.GetTable<tw_FilterCondition>();
			}
		}

		public System.Data.Linq.Table<tw_RuntimeFilterParameterTemplate> tw_RuntimeFilterParameterTemplates
		{
			get
			{
				return this.GetTable<tw_RuntimeFilterParameterTemplate>();
			}
		}

		public System.Data.Linq.Table<tw_ReportParameterTemplate> tw_ReportParameterTemplates
		{
			get
			{
				return this.GetTable<tw_ReportParameterTemplate>();
			}
		}

		public System.Data.Linq.Table<tw_Address> tw_Addresses
		{
			get
			{
				return this.GetTable<tw_Address>();
			}
		}

		public System.Data.Linq.Table<tw_LeadWorkflowConfiguration> tw_LeadWorkflowConfigurations
		{
			get
			{
				return this.GetTable<tw_LeadWorkflowConfiguration>();
			}
		}

		public System.Data.Linq.Table<tw_AdmissionLog> tw_AdmissionLogs
		{
			get
			{
				return this.GetTable<tw_AdmissionLog>();
			}
		}

		public System.Data.Linq.Table<tw_EvaluationMatrixJoin> tw_EvaluationMatrixJoins
		{
			get
			{
				return this.GetTable<tw_EvaluationMatrixJoin>();
			}
		}

		public System.Data.Linq.Table<tw_Student> tw_Students
		{
			get
			{
				return this.GetTable<tw_Student>();
			}
		}

		public System.Data.Linq.Table<tw_SystemFilterRuntimeParameterTemplate> tw_SystemFilterRuntimeParameterTemplates
		{
			get
			{
				return this.GetTable<tw_SystemFilterRuntimeParameterTemplate>();
			}
		}

		public System.Data.Linq.Table<tw_MatriculationStatus> tw_MatriculationStatus
		{
			get
			{
				return this.GetTable<tw_MatriculationStatus>();
			}
		}

		public System.Data.Linq.Table<tw_Person> tw_Persons
		{
			get
			{
				return this.GetTable<tw_Person>();
			}
		}

		// The same table under the plural the ParentSquare datasources use.
		public System.Data.Linq.Table<tw_Person> tw_People
		{
			get
			{
				return this.GetTable<tw_Person>();
			}
		}

		public System.Data.Linq.Table<tw_AttritionStatusJoin> tw_AttritionStatusJoins
		{
			get
			{
				return this.GetTable<tw_AttritionStatusJoin>();
			}
		}

		public System.Data.Linq.Table<tw_SchoolDayType> tw_SchoolDayTypes
		{
			get
			{
				return this.GetTable<tw_SchoolDayType>();
			}
		}

		public System.Data.Linq.Table<tw_TermJoinProgram> tw_TermJoinPrograms
		{
			get
			{
				return this.GetTable<tw_TermJoinProgram>();
			}
		}

		public System.Data.Linq.Table<tw_PaymentTypeAch> tw_PaymentTypeAches
		{
			get
			{
				return this.GetTable<tw_PaymentTypeAch>();
			}
		}

		public System.Data.Linq.Table<tw_GradebookEntry> tw_GradebookEntries
		{
			get
			{
				return this.GetTable<tw_GradebookEntry>();
			}
		}

		public System.Data.Linq.Table<tw_GradebookStudentProgress> tw_GradebookStudentProgresses
		{
			get
			{
				return this.GetTable<tw_GradebookStudentProgress>();
			}
		}

		public System.Data.Linq.Table<tw_DonationAppeal> tw_DonationAppeals
		{
			get
			{
				return this.GetTable<tw_DonationAppeal>();
			}
		}

		public System.Data.Linq.Table<tw_Fund> tw_Funds
		{
			get
			{
				return this.GetTable<tw_Fund>();
			}
		}

		public System.Data.Linq.Table<tw_DonorProfile> tw_DonorProfiles
		{
			get
			{
				return this.GetTable<tw_DonorProfile>();
			}
		}

		public System.Data.Linq.Table<tw_DonationPledgeLog> tw_DonationPledgeLogs
		{
			get
			{
				return this.GetTable<tw_DonationPledgeLog>();
			}
		}

		public System.Data.Linq.Table<tw_DonationRecurTemplateSchedule> tw_DonationRecurTemplateSchedules
		{
			get
			{
				return this.GetTable<tw_DonationRecurTemplateSchedule>();
			}
		}

		public System.Data.Linq.Table<tw_SimpleLog> tw_SimpleLogs
		{
			get
			{
				return this.GetTable<tw_SimpleLog>();
			}
		}

		public System.Data.Linq.Table<tw_DonorGivingLevel> tw_DonorGivingLevels
		{
			get
			{
				return this.GetTable<tw_DonorGivingLevel>();
			}
		}

		public System.Data.Linq.Table<tw_ConfirmationEmailTemplate> tw_ConfirmationEmailTemplates
		{
			get
			{
				return this.GetTable<tw_ConfirmationEmailTemplate>();
			}
		}

		public System.Data.Linq.Table<tw_DonationTemplate> tw_DonationTemplates
		{
			get
			{
				return this.GetTable<tw_DonationTemplate>();
			}
		}

		public System.Data.Linq.Table<tw_OutsideTerm> tw_OutsideTerms
		{
			get
			{
				return this.GetTable<tw_OutsideTerm>();
			}
		}

		public System.Data.Linq.Table<tw_OutsideAssessment> tw_OutsideAssessments
		{
			get
			{
				return this.GetTable<tw_OutsideAssessment>();
			}
		}

		public System.Data.Linq.Table<tw_DiplomaType> tw_DiplomaTypes
		{
			get
			{
				return this.GetTable<tw_DiplomaType>();
			}
		}

		public System.Data.Linq.Table<tw_CoreRequirement> tw_CoreRequirements
		{
			get
			{
				return this.GetTable<tw_CoreRequirement>();
			}
		}

		public System.Data.Linq.Table<tw_CoreRequirementArea> tw_CoreRequirementAreas
		{
			get
			{
				return this.GetTable<tw_CoreRequirementArea>();
			}
		}

		public System.Data.Linq.Table<tw_CoreRequirementAreaJoinCourse> tw_CoreRequirementAreaJoinCourses
		{
			get
			{
				return this.GetTable<tw_CoreRequirementAreaJoinCourse>();
			}
		}

		public System.Data.Linq.Table<tw_CoreRequirementAreaJoinCourseTemplate> tw_CoreRequirementAreaJoinCourseTemplates
		{
			get
			{
				return this.GetTable<tw_CoreRequirementAreaJoinCourseTemplate>();
			}
		}

		public System.Data.Linq.Table<tw_CoreRequirementJoin> tw_CoreRequirementJoins
		{
			get
			{
				return this.GetTable<tw_CoreRequirementJoin>();
			}
		}

		public System.Data.Linq.Table<tw_MasterCourse> tw_MasterCourses
		{
			get
			{
				return this.GetTable<tw_MasterCourse>();
			}
		}

		public System.Data.Linq.Table<tw_CourseTemplate> tw_CourseTemplates
		{
			get
			{
				return this.GetTable<tw_CourseTemplate>();
			}
		}

		public System.Data.Linq.Table<tw_CourseProgramOfStudy> tw_CourseProgramOfStudies
		{
			get
			{
				return this.GetTable<tw_CourseProgramOfStudy>();
			}
		}

		public System.Data.Linq.Table<tw_AssessmentGroup> tw_AssessmentGroups
		{
			get
			{
				return this.GetTable<tw_AssessmentGroup>();
			}
		}

		public System.Data.Linq.Table<tw_GraduationProgramOfStudy> tw_GraduationProgramOfStudies
		{
			get
			{
				return this.GetTable<tw_GraduationProgramOfStudy>();
			}
		}

		public System.Data.Linq.Table<tw_CollegeAdmissionExam> tw_CollegeAdmissionExams
		{
			get
			{
				return this.GetTable<tw_CollegeAdmissionExam>();
			}
		}

		public System.Data.Linq.Table<tw_RegistrationJoinAssessmentPeriod> tw_RegistrationJoinAssessmentPeriods
		{
			get
			{
				return this.GetTable<tw_RegistrationJoinAssessmentPeriod>();
			}
		}

		public System.Data.Linq.Table<tw_Assessment> tw_Assessments
		{
			get
			{
				return this.GetTable<tw_Assessment>();
			}
		}

		public System.Data.Linq.Table<tw_Admission> tw_Admissions
		{
			get
			{
				return this.GetTable<tw_Admission>();
			}
		}

		public System.Data.Linq.Table<tw_Program> tw_Programs
		{
			get
			{
				return this.GetTable<tw_Program>();
			}
		}

		public System.Data.Linq.Table<tw_CreditType> tw_CreditTypes
		{
			get
			{
				return this.GetTable<tw_CreditType>();
			}
		}

		public System.Data.Linq.Table<tw_Term> tw_Terms
		{
			get
			{
				return this.GetTable<tw_Term>();
			}
		}

		public System.Data.Linq.Table<tw_Payment> tw_Payments
		{
			get
			{
				return this.GetTable<tw_Payment>();
			}
		}

		public System.Data.Linq.Table<tw_DeclinedPayment> tw_DeclinedPayments
		{
			get
			{
				return this.GetTable<tw_DeclinedPayment>();
			}
		}

		public System.Data.Linq.Table<tw_MultiPartForm> tw_MultiPartForms
		{
			get
			{
				return this.GetTable<tw_MultiPartForm>();
			}
		}

		public System.Data.Linq.Table<tw_TagGroupJoinTag> tw_TagGroupJoinTags
		{
			get
			{
				return this.GetTable<tw_TagGroupJoinTag>();
			}
		}

		public System.Data.Linq.Table<tw_TagGroup> tw_TagGroups
		{
			get
			{
				return this.GetTable<tw_TagGroup>();
			}
		}

		public System.Data.Linq.Table<tw_Permissionable> tw_Permissionables
		{
			get
			{
				return this.GetTable<tw_Permissionable>();
			}
		}

		public System.Data.Linq.Table<tw_Occurrence> tw_Occurrences
		{
			get
			{
				return this.GetTable<tw_Occurrence>();
			}
		}

		public System.Data.Linq.Table<tw_Task> tw_Tasks
		{
			get
			{
				return this.GetTable<tw_Task>();
			}
		}

		public System.Data.Linq.Table<tw_Event> tw_Events
		{
			get
			{
				return this.GetTable<tw_Event>();
			}
		}

		public System.Data.Linq.Table<tw_PersonJoin> tw_PersonJoins
		{
			get
			{
				return this.GetTable<tw_PersonJoin>();
			}
		}

		public System.Data.Linq.Table<tw_InquiryJoin> tw_InquiryJoins
		{
			get
			{
				return this.GetTable<tw_InquiryJoin>();
			}
		}

		public System.Data.Linq.Table<tw_PermissionJoin> tw_PermissionJoins
		{
			get
			{
				return this.GetTable<tw_PermissionJoin>();
			}
		}

		public System.Data.Linq.Table<tw_Permission> tw_Permissions
		{
			get
			{
				return this.GetTable<tw_Permission>();
			}
		}

		public System.Data.Linq.Table<tw_FilterCategory> tw_FilterCategories
		{
			get
			{
				return this.GetTable<tw_FilterCategory>();
			}
		}

		public System.Data.Linq.Table<tw_Filter> tw_Filters
		{
			get
			{
				return this.GetTable<tw_Filter>();
			}
		}

		public System.Data.Linq.Table<tw_VolunteerWorkLogMisc> tw_VolunteerWorkLogMiscs
		{
			get
			{
				return this.GetTable<tw_VolunteerWorkLogMisc>();
			}
		}

		public System.Data.Linq.Table<tw_ExtendedCareSessionGroup> tw_ExtendedCareSessionGroups
		{
			get
			{
				return this.GetTable<tw_ExtendedCareSessionGroup>();
			}
		}

		public System.Data.Linq.Table<tw_ExtendedCareSessionGroupJoinOccurrence> tw_ExtendedCareSessionGroupJoinOccurrences
		{
			get
			{
				return this.GetTable<tw_ExtendedCareSessionGroupJoinOccurrence>();
			}
		}

		public System.Data.Linq.Table<tw_ExtendedCareSessionSignupConfig> tw_ExtendedCareSessionSignupConfigs
		{
			get
			{
				return this.GetTable<tw_ExtendedCareSessionSignupConfig>();
			}
		}

		public System.Data.Linq.Table<tw_ExtendedCareParticipantJoinExtendedCareSession> tw_ExtendedCareParticipantJoinExtendedCareSessions
		{
			get
			{
				return this.GetTable<tw_ExtendedCareParticipantJoinExtendedCareSession>();
			}
		}

		public System.Data.Linq.Table<tw_ExtendedCareSessionJoinPerson> tw_ExtendedCareSessionJoinPersons
		{
			get
			{
				return this.GetTable<tw_ExtendedCareSessionJoinPerson>();
			}
		}

		public System.Data.Linq.Table<tw_ExtendedCareSignup> tw_ExtendedCareSignups
		{
			get
			{
				return this.GetTable<tw_ExtendedCareSignup>();
			}
		}

		public System.Data.Linq.Table<tw_ExtendedCareSession> tw_ExtendedCareSessions
		{
			get
			{
				return this.GetTable<tw_ExtendedCareSession>();
			}
		}

		public System.Data.Linq.Table<tw_Role> tw_Roles
		{
			get
			{
				return this.GetTable<tw_Role>();
			}
		}

		public System.Data.Linq.Table<tw_SubRole> tw_SubRoles
		{
			get
			{
				return this.GetTable<tw_SubRole>();
			}
		}

		public System.Data.Linq.Table<tw_FeedbackProvider> tw_FeedbackProviders
		{
			get
			{
				return this.GetTable<tw_FeedbackProvider>();
			}
		}

		public System.Data.Linq.Table<tw_EvaluationMatrix> tw_EvaluationMatrixes
		{
			get
			{
				return this.GetTable<tw_EvaluationMatrix>();
			}
		}

		public System.Data.Linq.Table<tw_EvaluationMatrixItem> tw_EvaluationMatrixItems
		{
			get
			{
				return this.GetTable<tw_EvaluationMatrixItem>();
			}
		}

		public System.Data.Linq.Table<tw_ExtendedCareParticipant> tw_ExtendedCareParticipants
		{
			get
			{
				return this.GetTable<tw_ExtendedCareParticipant>();
			}
		}

		public System.Data.Linq.Table<tw_TaskTemplate> tw_TaskTemplates
		{
			get
			{
				return this.GetTable<tw_TaskTemplate>();
			}
		}

		public System.Data.Linq.Table<tw_Enrollment> tw_Enrollments
		{
			get
			{
				return this.GetTable<tw_Enrollment>();
			}
		}

		public System.Data.Linq.Table<tw_EvaluationMatrixScale> tw_EvaluationMatrixScales
		{
			get
			{
				return this.GetTable<tw_EvaluationMatrixScale>();
			}
		}

		public System.Data.Linq.Table<tw_OutsideCourse> tw_OutsideCourses
		{
			get
			{
				return this.GetTable<tw_OutsideCourse>();
			}
		}

		public System.Data.Linq.Table<tw_OutsideSuperTerm> tw_OutsideSuperTerms
		{
			get
			{
				return this.GetTable<tw_OutsideSuperTerm>();
			}
		}

		public System.Data.Linq.Table<tw_FeedbackReceiver> tw_FeedbackReceivers
		{
			get
			{
				return this.GetTable<tw_FeedbackReceiver>();
			}
		}

		public System.Data.Linq.Table<tw_Course> tw_Courses
		{
			get
			{
				return this.GetTable<tw_Course>();
			}
		}

		public System.Data.Linq.Table<tw_HealthVaccination> tw_HealthVaccinations
		{
			get
			{
				return this.GetTable<tw_HealthVaccination>();
			}
		}

		public System.Data.Linq.Table<tw_Document> tw_Documents
		{
			get
			{
				return this.GetTable<tw_Document>();
			}
		}

		public System.Data.Linq.Table<tw_DocumentTemplateJoin> tw_DocumentTemplateJoins
		{
			get
			{
				return this.GetTable<tw_DocumentTemplateJoin>();
			}
		}

		public System.Data.Linq.Table<tw_DocumentTemplate> tw_DocumentTemplates
		{
			get
			{
				return this.GetTable<tw_DocumentTemplate>();
			}
		}

		public System.Data.Linq.Table<tw_ReferenceRequest> tw_ReferenceRequests
		{
			get
			{
				return this.GetTable<tw_ReferenceRequest>();
			}
		}

		public System.Data.Linq.Table<tw_ReferenceRequestTemplate> tw_ReferenceRequestTemplates
		{
			get
			{
				return this.GetTable<tw_ReferenceRequestTemplate>();
			}
		}

		public System.Data.Linq.Table<tw_HealthVaccinationJoinHealthInfo> tw_HealthVaccinationJoinHealthInfos
		{
			get
			{
				return this.GetTable<tw_HealthVaccinationJoinHealthInfo>();
			}
		}

		public System.Data.Linq.Table<tw_ProgramGroup> tw_ProgramGroups
		{
			get
			{
				return this.GetTable<tw_ProgramGroup>();
			}
		}

		public System.Data.Linq.Table<tw_CoreRequirementAreaJoinOutsideCourse> tw_CoreRequirementAreaJoinOutsideCourses
		{
			get
			{
				return this.GetTable<tw_CoreRequirementAreaJoinOutsideCourse>();
			}
		}

		public System.Data.Linq.Table<tw_ProgramGroupJoinProgram> tw_ProgramGroupJoinPrograms
		{
			get
			{
				return this.GetTable<tw_ProgramGroupJoinProgram>();
			}
		}

		public System.Data.Linq.Table<tw_PaymentSubscription> tw_PaymentSubscriptions
		{
			get
			{
				return this.GetTable<tw_PaymentSubscription>();
			}
		}

		public System.Data.Linq.Table<tw_LeadContractPaymentScheduleItem> tw_LeadContractPaymentScheduleItems
		{
			get
			{
				return this.GetTable<tw_LeadContractPaymentScheduleItem>();
			}
		}

		public System.Data.Linq.Table<tw_AccountingPaymentMethod> tw_AccountingPaymentMethods
		{
			get
			{
				return this.GetTable<tw_AccountingPaymentMethod>();
			}
		}

		public System.Data.Linq.Table<tw_InvoiceLineItem> tw_InvoiceLineItems
		{
			get
			{
				return this.GetTable<tw_InvoiceLineItem>();
			}
		}

		public System.Data.Linq.Table<tw_ExternalCustomerProfile> tw_ExternalCustomerProfiles
		{
			get
			{
				return this.GetTable<tw_ExternalCustomerProfile>();
			}
		}

		public System.Data.Linq.Table<tw_FamilyMember> tw_FamilyMembers
		{
			get
			{
				return this.GetTable<tw_FamilyMember>();
			}
		}

		public System.Data.Linq.Table<tw_InformationalJoin> tw_InformationalJoins
		{
			get
			{
				return this.GetTable<tw_InformationalJoin>();
			}
		}

		public System.Data.Linq.Table<tw_InvoiceContactInformation> tw_InvoiceContactInformations
		{
			get
			{
				return this.GetTable<tw_InvoiceContactInformation>();
			}
		}

		public System.Data.Linq.Table<tw_PaymentTypeExternal> tw_PaymentTypeExternals
		{
			get
			{
				return this.GetTable<tw_PaymentTypeExternal>();
			}
		}

		public System.Data.Linq.Table<tw_IntegrationData> tw_IntegrationDatas
		{
			get
			{
				return this.GetTable<tw_IntegrationData>();
			}
		}

		public System.Data.Linq.Table<tw_IntegrationSyncDetail> tw_IntegrationSyncDetails
		{
			get
			{
				return this.GetTable<tw_IntegrationSyncDetail>();
			}
		}

		public System.Data.Linq.Table<tw_IntegrationSyncLog> tw_IntegrationSyncLogs
		{
			get
			{
				return this.GetTable<tw_IntegrationSyncLog>();
			}
		}

		public System.Data.Linq.Table<tw_TransactionDetailLog> tw_TransactionDetailLogs
		{
			get
			{
				return this.GetTable<tw_TransactionDetailLog>();
			}
		}

		public System.Data.Linq.Table<tw_ExternalPaymentBatch> tw_ExternalPaymentBatches
		{
			get
			{
				return this.GetTable<tw_ExternalPaymentBatch>();
			}
		}

		public System.Data.Linq.Table<tw_ExternalPaymentProfileLog> tw_ExternalPaymentProfileLogs
		{
			get
			{
				return this.GetTable<tw_ExternalPaymentProfileLog>();
			}
		}

		public System.Data.Linq.Table<tw_ExternalPaymentProfile> tw_ExternalPaymentProfiles
		{
			get
			{
				return this.GetTable<tw_ExternalPaymentProfile>();
			}
		}

		public System.Data.Linq.Table<tw_AccountingItem> tw_AccountingItems
		{
			get
			{
				return this.GetTable<tw_AccountingItem>();
			}
		}

		public System.Data.Linq.Table<tw_AccountingClass> tw_AccountingClasses
		{
			get
			{
				return this.GetTable<tw_AccountingClass>();
			}
		}

		public System.Data.Linq.Table<tw_TransactionDetail> tw_TransactionDetails
		{
			get
			{
				return this.GetTable<tw_TransactionDetail>();
			}
		}

		public System.Data.Linq.Table<tw_PaymentSchedule> tw_PaymentSchedules
		{
			get
			{
				return this.GetTable<tw_PaymentSchedule>();
			}
		}

		public System.Data.Linq.Table<tw_Donation> tw_Donations
		{
			get
			{
				return this.GetTable<tw_Donation>();
			}
		}

		public System.Data.Linq.Table<tw_DonationRecurTemplate> tw_DonationRecurTemplates
		{
			get
			{
				return this.GetTable<tw_DonationRecurTemplate>();
			}
		}

		public System.Data.Linq.Table<tw_Inquiry> tw_Inquiries
		{
			get
			{
				return this.GetTable<tw_Inquiry>();
			}
		}

		public System.Data.Linq.Table<tw_Lead> tw_Leads
		{
			get
			{
				return this.GetTable<tw_Lead>();
			}
		}

		public System.Data.Linq.Table<tw_InvoiceLineItemJoin> tw_InvoiceLineItemJoins
		{
			get
			{
				return this.GetTable<tw_InvoiceLineItemJoin>();
			}
		}

		public System.Data.Linq.Table<tw_EmailAccount> tw_EmailAccounts
		{
			get
			{
				return this.GetTable<tw_EmailAccount>();
			}
		}

		public System.Data.Linq.Table<tw_EmailSignature> tw_EmailSignatures
		{
			get
			{
				return this.GetTable<tw_EmailSignature>();
			}
		}

		public System.Data.Linq.Table<tw_IntegrationEvent> tw_IntegrationEvents
		{
			get
			{
				return this.GetTable<tw_IntegrationEvent>();
			}
		}

		public System.Data.Linq.Table<tw_IntegrationMapping> tw_IntegrationMappings
		{
			get
			{
				return this.GetTable<tw_IntegrationMapping>();
			}
		}

		public System.Data.Linq.Table<tw_IntegrationMappingLog> tw_IntegrationMappingLogs
		{
			get
			{
				return this.GetTable<tw_IntegrationMappingLog>();
			}
		}

		public System.Data.Linq.Table<tw_AssessmentPeriodType> tw_AssessmentPeriodTypes
		{
			get
			{
				return this.GetTable<tw_AssessmentPeriodType>();
			}
		}

		public System.Data.Linq.Table<tw_AssessmentPeriod> tw_AssessmentPeriods
		{
			get
			{
				return this.GetTable<tw_AssessmentPeriod>();
			}
		}

		public System.Data.Linq.Table<tw_CourseJoinAssessmentPeriod> tw_CourseJoinAssessmentPeriods
		{
			get
			{
				return this.GetTable<tw_CourseJoinAssessmentPeriod>();
			}
		}

		public System.Data.Linq.Table<tw_Registration> tw_Registrations
		{
			get
			{
				return this.GetTable<tw_Registration>();
			}
		}

		public System.Data.Linq.Table<tw_LeadContractLineItem> tw_LeadContractLineItems
		{
			get
			{
				return this.GetTable<tw_LeadContractLineItem>();
			}
		}

		public System.Data.Linq.Table<tw_LeadContractLineItemTemplate> tw_LeadContractLineItemTemplates
		{
			get
			{
				return this.GetTable<tw_LeadContractLineItemTemplate>();
			}
		}

		public System.Data.Linq.Table<tw_LeadContractPaymentSchedule> tw_LeadContractPaymentSchedules
		{
			get
			{
				return this.GetTable<tw_LeadContractPaymentSchedule>();
			}
		}

		public System.Data.Linq.Table<tw_MultiPartFormInstanceJoinPerson> tw_MultiPartFormInstanceJoinPersons
		{
			get
			{
				return this.GetTable<tw_MultiPartFormInstanceJoinPerson>();
			}
		}

		public System.Data.Linq.Table<tw_Family> tw_Families
		{
			get
			{
				return this.GetTable<tw_Family>();
			}
		}

		public System.Data.Linq.Table<tw_PaymentPlan> tw_PaymentPlans
		{
			get
			{
				return this.GetTable<tw_PaymentPlan>();
			}
		}

		public System.Data.Linq.Table<tw_PaymentPlanPolicy> tw_PaymentPlanPolicies
		{
			get
			{
				return this.GetTable<tw_PaymentPlanPolicy>();
			}
		}

		public System.Data.Linq.Table<tw_Invoice> tw_Invoices
		{
			get
			{
				return this.GetTable<tw_Invoice>();
			}
		}

		public Table<pCampaignDonationPage> pCampaignDonationPages
		{
			get { return this.GetTable<pCampaignDonationPage>(); }
		}

		[Function(Name = "dbo.WidgetDashboards_GetMonthRanges", IsComposable = true)]
		public IQueryable<WidgetDashboards_GetMonthRangesResult> WidgetDashboards_GetMonthRanges([Parameter(DbType = "DateTime")] DateTime? begindate, [Parameter(DbType = "DateTime")] DateTime? enddate)
		{
			return this.CreateMethodCallQuery<WidgetDashboards_GetMonthRangesResult>(this, (MethodInfo)MethodInfo.GetCurrentMethod(), begindate, enddate);
		}
	}
}
#pragma warning restore 1591
