-- The matriculation status a new installation needs: an admission opens on the status marked
-- Default (MatriculationStatus.App.GetDefault; Admission and AdmissionLog take its key), and
-- nothing in the code makes one. One plain row, "Currently Matriculated" (UniqueCode CURRENT, as
-- MatriculationStatus.App.CurrentlyMatriculated names it), the default, counted in attendance.
-- A school renames it or adds others in the Matriculation Statuses screen.
-- Batches are separated by GO.

INSERT INTO [dbo].[tw_MatriculationStatus] ([MatriculationStatusID], [Title], [UniqueCode], [Graduated], [Withdrawn], [IncludeInAttendance], [Default], [Order], [Active], [Created], [CreatedBy], [Modified], [ModifiedBy])
VALUES ('A5B0C1D2-0000-4000-8000-000000000201', N'Currently Matriculated', N'CURRENT', 0, 0, 1, 1, 1, 1, GETDATE(), NULL, GETDATE(), NULL);
GO
