-- The lead phases and statuses the code knows by code: a lead enters a status through its class
-- (LeadStatusBase.Enter writes the log row of LeadStatus.App.GetByCode(UniqueCode)), the phases
-- open and close on their InitialStatus and CompletedStatus, and the Leads charts count the leads
-- in a status found by its code (Charts/DataColumnGroups/Leads). Nothing in the code makes these
-- rows. One row for each LeadPhaseBase and LeadStatusBase class, titled as its class is named,
-- under the phase whose class its name begins with, of the lead status type its name tells
-- (07-lead-status-type-rows.sql: Completed for a phase's CompletedStatus, Failed for a failed,
-- not completed or denied one, Waitlisted for a waitlisted one; In Progress for the rest). A
-- school renames or adds its own in the Lead Phases and Lead Statuses screens.
-- Batches are separated by GO.

INSERT INTO [dbo].[tw_LeadPhase] ([LeadPhaseID], [Title], [Code], [Order], [Active], [Created], [CreatedBy], [Modified], [ModifiedBy])
VALUES ('A5B0C1D2-0000-4000-8000-000000000501', N'Initial Contact', N'initial.contact', 1, 1, GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000502', N'Inquiry', N'inquiry', 2, 1, GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000503', N'Application', N'application', 3, 1, GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000504', N'Application Decision', N'application.decision', 4, 1, GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000505', N'Contract', N'contract', 5, 1, GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000506', N'Enrollment', N'enrollment', 6, 1, GETDATE(), NULL, GETDATE(), NULL);
GO

INSERT INTO [dbo].[tw_LeadStatus] ([LeadStatusID], [LeadPhaseID], [LeadStatusTypeID], [Code], [Title], [DaysTillStalled], [DaysTillFailed], [Order], [IsMilestone], [Active], [Created], [CreatedBy], [Modified], [ModifiedBy])
VALUES ('A5B0C1D2-0000-4000-8000-000000000601', 'A5B0C1D2-0000-4000-8000-000000000502', 'A5B0C1D2-0000-4000-8000-000000000302', N'inquiry.completed', N'Inquiry Completed', 0, 0, 1, 0, 1, GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000602', 'A5B0C1D2-0000-4000-8000-000000000502', 'A5B0C1D2-0000-4000-8000-000000000301', N'inquiry.submitted', N'Inquiry Submitted', 0, 0, 2, 0, 1, GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000603', 'A5B0C1D2-0000-4000-8000-000000000501', 'A5B0C1D2-0000-4000-8000-000000000301', N'initialcontact', N'Initial Contact', 0, 0, 1, 0, 1, GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000604', 'A5B0C1D2-0000-4000-8000-000000000503', 'A5B0C1D2-0000-4000-8000-000000000301', N'application.submitted', N'Application Submitted', 0, 0, 1, 0, 1, GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000605', 'A5B0C1D2-0000-4000-8000-000000000503', 'EF5D039A-3236-4E80-BBB9-8464602547B2', N'application.failed.notcompletedorreturned', N'Application Failed Not Completed Or Returned', 0, 0, 2, 0, 1, GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000606', 'A5B0C1D2-0000-4000-8000-000000000503', 'A5B0C1D2-0000-4000-8000-000000000301', N'application.underway', N'Application Underway', 0, 0, 3, 0, 1, GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000607', 'A5B0C1D2-0000-4000-8000-000000000503', 'A5B0C1D2-0000-4000-8000-000000000301', N'application.created', N'Application Created', 0, 0, 4, 0, 1, GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000608', 'A5B0C1D2-0000-4000-8000-000000000504', 'A5B0C1D2-0000-4000-8000-000000000302', N'application.decision.accepted', N'Application Decision Accepted', 0, 0, 1, 0, 1, GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000609', 'A5B0C1D2-0000-4000-8000-000000000504', 'B923243A-EBAC-4B77-983B-55348394F52A', N'application.decision.waitlisted', N'Application Decision Waitlisted', 0, 0, 2, 0, 1, GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000610', 'A5B0C1D2-0000-4000-8000-000000000504', '6DC8C6DF-A9DF-415B-8E2B-6640EDDB2C7E', N'application.decision.onhold', N'Application Decision On Hold', 0, 0, 3, 0, 1, GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000611', 'A5B0C1D2-0000-4000-8000-000000000504', 'EF5D039A-3236-4E80-BBB9-8464602547B2', N'application.decision.denied', N'Application Decision Denied', 0, 0, 4, 0, 1, GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000612', 'A5B0C1D2-0000-4000-8000-000000000504', '2A699ABF-B2CE-448C-B664-91E80D4566D1', N'application.decision.withdrawn', N'Application Decision Withdrawn', 0, 0, 5, 0, 1, GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000613', 'A5B0C1D2-0000-4000-8000-000000000504', 'A5B0C1D2-0000-4000-8000-000000000301', N'application.decision.inprogress', N'Application Decision In Progress', 0, 0, 6, 0, 1, GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000614', 'A5B0C1D2-0000-4000-8000-000000000505', 'A5B0C1D2-0000-4000-8000-000000000302', N'contract.submittedreturned', N'Contract Returned', 0, 0, 1, 0, 1, GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000615', 'A5B0C1D2-0000-4000-8000-000000000505', '6DC8C6DF-A9DF-415B-8E2B-6640EDDB2C7E', N'contract.onhold', N'Contract On Hold', 0, 0, 2, 0, 1, GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000616', 'A5B0C1D2-0000-4000-8000-000000000505', 'EF5D039A-3236-4E80-BBB9-8464602547B2', N'contract.notcompletedorreturned', N'Contract Not Completed Or Returned', 0, 0, 3, 0, 1, GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000617', 'A5B0C1D2-0000-4000-8000-000000000505', 'A5B0C1D2-0000-4000-8000-000000000301', N'contract.sent', N'Contract Sent', 0, 0, 4, 0, 1, GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000618', 'A5B0C1D2-0000-4000-8000-000000000506', 'A5B0C1D2-0000-4000-8000-000000000302', N'enrollment.completed', N'Enrollment Completed', 0, 0, 1, 0, 1, GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000619', 'A5B0C1D2-0000-4000-8000-000000000506', 'EF5D039A-3236-4E80-BBB9-8464602547B2', N'enrollment.failed', N'Enrollment Failed', 0, 0, 2, 0, 1, GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000620', 'A5B0C1D2-0000-4000-8000-000000000506', 'A5B0C1D2-0000-4000-8000-000000000301', N'enrollment.inprogress', N'Enrollment In Progress', 0, 0, 3, 0, 1, GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000621', 'A5B0C1D2-0000-4000-8000-000000000501', 'A5B0C1D2-0000-4000-8000-000000000302', N'initialcontact.completed', N'Initial Contact Completed', 0, 0, 2, 0, 1, GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000622', 'A5B0C1D2-0000-4000-8000-000000000501', 'A5B0C1D2-0000-4000-8000-000000000303', N'initialcontact.skipped', N'Initial Contact Skipped', 0, 0, 3, 0, 1, GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000623', 'A5B0C1D2-0000-4000-8000-000000000502', '6DC8C6DF-A9DF-415B-8E2B-6640EDDB2C7E', N'inquiry.onhold', N'Inquiry On Hold', 0, 0, 3, 0, 1, GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000624', 'A5B0C1D2-0000-4000-8000-000000000502', 'A5B0C1D2-0000-4000-8000-000000000303', N'inquiry.skipped', N'Inquiry Skipped', 0, 0, 4, 0, 1, GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000625', 'A5B0C1D2-0000-4000-8000-000000000503', 'EF5D039A-3236-4E80-BBB9-8464602547B2', N'application.failed.notcompleted', N'Application Failed Not Completed', 0, 0, 5, 0, 1, GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000626', 'A5B0C1D2-0000-4000-8000-000000000503', 'A5B0C1D2-0000-4000-8000-000000000302', N'application.completed', N'Application Completed', 0, 0, 6, 0, 1, GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000627', 'A5B0C1D2-0000-4000-8000-000000000503', '2A699ABF-B2CE-448C-B664-91E80D4566D1', N'application.withdrawn', N'Application Withdrawn', 0, 0, 7, 0, 1, GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000628', 'A5B0C1D2-0000-4000-8000-000000000503', '6DC8C6DF-A9DF-415B-8E2B-6640EDDB2C7E', N'application.onhold', N'Application On Hold', 0, 0, 8, 0, 1, GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000629', 'A5B0C1D2-0000-4000-8000-000000000503', 'A5B0C1D2-0000-4000-8000-000000000303', N'application.skipped', N'Application Skipped', 0, 0, 9, 0, 1, GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000630', 'A5B0C1D2-0000-4000-8000-000000000504', 'A5B0C1D2-0000-4000-8000-000000000303', N'application.decision.skipped', N'Application Decision Skipped', 0, 0, 7, 0, 1, GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000631', 'A5B0C1D2-0000-4000-8000-000000000505', 'A5B0C1D2-0000-4000-8000-000000000303', N'contract.skipped', N'Contract Skipped', 0, 0, 5, 0, 1, GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000632', 'A5B0C1D2-0000-4000-8000-000000000506', '6DC8C6DF-A9DF-415B-8E2B-6640EDDB2C7E', N'enrollment.academichold', N'Enrollment Academic Hold', 0, 0, 4, 0, 1, GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000633', 'A5B0C1D2-0000-4000-8000-000000000506', 'A5B0C1D2-0000-4000-8000-000000000303', N'enrollment.skipped', N'Enrollment Skipped', 0, 0, 5, 0, 1, GETDATE(), NULL, GETDATE(), NULL);
GO
