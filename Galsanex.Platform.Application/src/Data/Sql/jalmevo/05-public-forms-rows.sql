-- The rows the public forms need on a new installation, as a school would make them in the admin
-- screens. The online inquiry form (forms/inquiry, forms/embed/inquiry) opens on the inquiry
-- template that the client setting inquiry.defaultonline names (InquiryOnline.GetNew refuses to
-- open without one): one template, "Online Inquiry", and that setting, kept as SettingValue.App.Set
-- keeps a client setting (parent CLIENT), with its tw_Setting row as ClientSettingBase makes it.
-- Batches are separated by GO.

INSERT INTO [dbo].[tw_InquiryTemplate] ([InquiryTemplateID], [MetaDataGroupID], [Title], [Description], [DefaultTaskTemplateID], [InitialWorkflowID], [InquiryMethod], [IntroTemplateID], [SuccessTemplateID], [Created], [CreatedBy], [Modified], [ModifiedBy])
VALUES ('A5B0C1D2-0000-4000-8000-000000000101', NULL, N'Online Inquiry', N'Inquiries sent through the public inquiry form.', NULL, NULL, N'Online', NULL, NULL, GETDATE(), NULL, GETDATE(), NULL);
GO

INSERT INTO [dbo].[tw_Setting] ([SettingID], [Title], [Description], [Key], [SettingCategory], [PickListType], [Created], [CreatedBy], [Modified], [ModifiedBy])
VALUES ('A5B0C1D2-0000-4000-8000-000000000102', N'Default Online Inquiry Template', NULL, N'inquiry.defaultonline', N'Inquiries', NULL, GETDATE(), NULL, GETDATE(), NULL);
GO

INSERT INTO [dbo].[tw_SettingValue] ([SettingValueID], [SettingID], [ParentID], [ParentType], [Value], [Created], [CreatedBy], [Modified], [ModifiedBy])
VALUES ('A5B0C1D2-0000-4000-8000-000000000103', 'A5B0C1D2-0000-4000-8000-000000000102', N'CLIENT', 'CLIENT', N'A5B0C1D2-0000-4000-8000-000000000101', GETDATE(), NULL, GETDATE(), NULL);
GO

-- The kinds of email address, phone number and address: each public form stores the contact it
-- is given under the kind marked Default (EmailAddress.App.AddTo takes EmailType.App.GetDefault()'s
-- EmailTypeID, as the phone and address saves take theirs), so a new installation has one of each.
INSERT INTO [dbo].[tw_EmailType] ([EmailTypeID], [Title], [Default], [IsPublic], [Created], [CreatedBy], [Modified], [ModifiedBy])
VALUES ('A5B0C1D2-0000-4000-8000-000000000111', N'Home', 1, 1, GETDATE(), NULL, GETDATE(), NULL);
GO

INSERT INTO [dbo].[tw_PhoneNumberType] ([PhoneNumberTypeID], [Title], [Default], [IsPublic], [Created], [CreatedBy], [Modified], [ModifiedBy])
VALUES ('A5B0C1D2-0000-4000-8000-000000000112', N'Home', 1, 1, GETDATE(), NULL, GETDATE(), NULL);
GO

INSERT INTO [dbo].[tw_AddressType] ([AddressTypeID], [Title], [Default], [IsPublic], [Created], [CreatedBy], [Modified], [ModifiedBy])
VALUES ('A5B0C1D2-0000-4000-8000-000000000113', N'Home', 1, 1, GETDATE(), NULL, GETDATE(), NULL);
GO

-- A public donation makes its invoice, and Invoice.App.GenerateInvoiceNumber takes the number from the
-- client setting invoices.nextnumber's row itself ("Invoices are not configured for this site" without
-- it), so a new installation has that setting at its default, 1000, as ClientSettingBase keeps it.
INSERT INTO [dbo].[tw_Setting] ([SettingID], [Title], [Description], [Key], [SettingCategory], [PickListType], [Created], [CreatedBy], [Modified], [ModifiedBy])
VALUES ('A5B0C1D2-0000-4000-8000-000000000121', N'Next Invoice Number', NULL, N'invoices.nextnumber', N'Invoices', NULL, GETDATE(), NULL, GETDATE(), NULL);
GO

INSERT INTO [dbo].[tw_SettingValue] ([SettingValueID], [SettingID], [ParentID], [ParentType], [Value], [Created], [CreatedBy], [Modified], [ModifiedBy])
VALUES ('A5B0C1D2-0000-4000-8000-000000000122', 'A5B0C1D2-0000-4000-8000-000000000121', N'CLIENT', 'CLIENT', N'1000', GETDATE(), NULL, GETDATE(), NULL);
GO
