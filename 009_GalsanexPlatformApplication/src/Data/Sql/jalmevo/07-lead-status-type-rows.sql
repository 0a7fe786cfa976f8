-- The lead status types a new installation needs: every lead status takes one (LeadStatusTypeID
-- is required), the Lead Status Types screen makes none (its key is never given a value, on the
-- screen or on LeadStatusType), and the code knows the types by title: Completed and Skipped end
-- a phase (LeadStatusType.App.IsCompletedType/IsSkippedType), Failed and Withdrawn fail it
-- (IsFailedType), On Hold holds it (MultiPartFormInstance); In Progress (LeadStatusType's own
-- example) is the type of a status a lead works through.
-- Batches are separated by GO.

INSERT INTO [dbo].[tw_LeadStatusType] ([LeadStatusTypeID], [Title], [Created], [CreatedBy], [Modified], [ModifiedBy])
VALUES ('A5B0C1D2-0000-4000-8000-000000000301', N'In Progress', GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000302', N'Completed', GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000303', N'Skipped', GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000304', N'Failed', GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000305', N'Withdrawn', GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000306', N'On Hold', GETDATE(), NULL, GETDATE(), NULL);
GO
