-- The relative types a new installation needs: the Quick Add Student screen opens with both
-- parents as RelativeType.App.Get("Parent") (and Person/Lead code asks for it by that title), and
-- nothing in the code makes one. "Parent" (Mother/Father) and its counterpart "Child"
-- (Daughter/Son), each the other's CounterpartRelativeTypeID. A school adds others in the
-- Relative Types screen.
-- Batches are separated by GO.

INSERT INTO [dbo].[tw_RelativeType] ([RelativeTypeID], [Title], [FemaleTitle], [MaleTitle], [CounterpartRelativeTypeID], [Order], [IsPublic], [Created], [CreatedBy], [Modified], [ModifiedBy])
VALUES ('A5B0C1D2-0000-4000-8000-000000000401', N'Parent', N'Mother', N'Father', 'A5B0C1D2-0000-4000-8000-000000000402', 1, 1, GETDATE(), NULL, GETDATE(), NULL);
GO

INSERT INTO [dbo].[tw_RelativeType] ([RelativeTypeID], [Title], [FemaleTitle], [MaleTitle], [CounterpartRelativeTypeID], [Order], [IsPublic], [Created], [CreatedBy], [Modified], [ModifiedBy])
VALUES ('A5B0C1D2-0000-4000-8000-000000000402', N'Child', N'Daughter', N'Son', 'A5B0C1D2-0000-4000-8000-000000000401', 2, 1, GETDATE(), NULL, GETDATE(), NULL);
GO
