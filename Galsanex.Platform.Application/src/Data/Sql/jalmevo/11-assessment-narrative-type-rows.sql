-- The narrative type a new installation needs: a teacher's narrative (Write Reports' Edit, the
-- reflection and matrix imports) is saved under the type of code NARRATIVE, else the default type
-- (AssessmentNarrative.App.GetNewOrExistingForStudentInCourse), and only the maker's own admins
-- get the Assessment Narrative Types screen (GalsanexPlatformAdminView.Menu.cs). One row: that code,
-- the default, first in order.
-- Batches are separated by GO.

INSERT INTO [dbo].[tw_AssessmentNarrativeType] ([AssessmentNarrativeTypeID], [Title], [Code], [Default], [Order], [Created], [CreatedBy], [Modified], [ModifiedBy])
VALUES ('A5B0C1D2-0000-4000-8000-000000000801', N'Narrative', N'NARRATIVE', 1, 1, GETDATE(), NULL, GETDATE(), NULL);
GO
