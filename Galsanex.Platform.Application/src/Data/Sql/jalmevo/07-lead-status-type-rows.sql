-- The lead status types a new installation needs: every lead status takes one (LeadStatusTypeID
-- is required), the Lead Status Types screen makes none (its key is never given a value, on the
-- screen or on LeadStatusType), and the code knows the types by title: Completed and Skipped end
-- a phase (LeadStatusType.App.IsCompletedType/IsSkippedType), Failed and Withdrawn fail it
-- (IsFailedType), On Hold holds it (MultiPartFormInstance); In Progress (LeadStatusType's own
-- example) is the type of a status a lead works through. The dashboard's lead widgets know
-- Waitlisted, On Hold and the two that end a lead (Failed, Withdrawn) by ID (LeadsWidgets,
-- LeadsWidgetsView), so these four take the IDs the widgets name.
-- Batches are separated by GO.

INSERT INTO [dbo].[tw_LeadStatusType] ([LeadStatusTypeID], [Title], [Created], [CreatedBy], [Modified], [ModifiedBy])
VALUES ('A5B0C1D2-0000-4000-8000-000000000301', N'In Progress', GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000302', N'Completed', GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000303', N'Skipped', GETDATE(), NULL, GETDATE(), NULL),
       ('EF5D039A-3236-4E80-BBB9-8464602547B2', N'Failed', GETDATE(), NULL, GETDATE(), NULL),
       ('2A699ABF-B2CE-448C-B664-91E80D4566D1', N'Withdrawn', GETDATE(), NULL, GETDATE(), NULL),
       ('6DC8C6DF-A9DF-415B-8E2B-6640EDDB2C7E', N'On Hold', GETDATE(), NULL, GETDATE(), NULL),
       ('B923243A-EBAC-4B77-983B-55348394F52A', N'Waitlisted', GETDATE(), NULL, GETDATE(), NULL);
GO
