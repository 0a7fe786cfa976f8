-- The credit type a new installation needs: an enrollment (Admit Now with "also enroll",
-- Enrollment.App.QuickEnroll) and a registration take the credit type marked Default
-- (Enrollment.CreditTypeID's NewValue GetCreditType, CreditType.App.GetDefault), and nothing in
-- the code makes one. One plain row, "Standard", the default, earning credit and counted in the
-- GPAs. A school renames it or adds others in the Credit Types screen.
-- Batches are separated by GO.

INSERT INTO [dbo].[tw_CreditType] ([CreditTypeID], [Title], [EarnCredit], [InGPA], [InCollegeAdmissionGPA], [Default], [Created], [CreatedBy], [Modified], [ModifiedBy])
VALUES ('A5B0C1D2-0000-4000-8000-000000000501', N'Standard', 1, 1, 1, 1, GETDATE(), NULL, GETDATE(), NULL);
GO
