-- The mail a new installation sends and the links in it, as a school would set them in the admin
-- screens (Email Accounts, Client Settings). Signup invitations and password resets go out through
-- the account that the client setting email.enduseraccount names (EmailAccount.App.SendEndUserEmail
-- refuses to send without one): "School Office", to the mail server that tools/mail.sh starts
-- (127.0.0.1:2525, its login site / site-mail, as web.config's Galsanex.SMTP* settings name them).
-- The links the mail and the forms give lead to the site as README's Start serves it
-- (http://localhost:8080): the reset page (url.resetpassword, "?id=" the ticket), the signup page of
-- a signup code (url.signup.withcode, "?id=" the code), the signup page, the portal and the admin.
-- Each setting is kept as SettingValue.App.Set keeps a client setting (parent CLIENT), with its
-- tw_Setting row as ClientSettingBase makes it. Batches are separated by GO.

INSERT INTO [dbo].[tw_EmailAccount] ([EmailAccountID], [Title], [OutgoingType], [OutgoingMailServer], [OutgoingUseSSL], [OutgoingPort], [IncomingType], [IncomingMailServer], [IncomingUseSSL], [IncomingPort], [Username], [Password], [FromEmailAddress], [DisplayName], [MaxRecipients], [BccOnSend], [Created], [CreatedBy], [Modified], [ModifiedBy], [EmailSignatureID], [IsEnabled])
VALUES ('A5B0C1D2-0000-4000-8000-000000000501', N'School Office', '', N'127.0.0.1', 0, 2525, 'IMAP', N'127.0.0.1', 0, NULL, N'site', N'site-mail', N'office@school.example', N'School Office', 50, NULL, GETDATE(), NULL, GETDATE(), NULL, NULL, 1);
GO

INSERT INTO [dbo].[tw_Setting] ([SettingID], [Title], [Description], [Key], [SettingCategory], [PickListType], [Created], [CreatedBy], [Modified], [ModifiedBy])
VALUES ('A5B0C1D2-0000-4000-8000-000000000511', N'User Notice Email Account', NULL, N'email.enduseraccount', N'Emails', NULL, GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000512', N'Reset Password Url', NULL, N'url.resetpassword', N'Urls', NULL, GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000513', N'Signup With Code Url', NULL, N'url.signup.withcode', N'Urls', NULL, GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000514', N'Signup Url', NULL, N'url.signup', N'Urls', NULL, GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000515', N'Portal Url', NULL, N'url.portal', N'Urls', NULL, GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000516', N'Admin Url', NULL, N'url.admin', N'Urls', NULL, GETDATE(), NULL, GETDATE(), NULL);
GO

INSERT INTO [dbo].[tw_SettingValue] ([SettingValueID], [SettingID], [ParentID], [ParentType], [Value], [Created], [CreatedBy], [Modified], [ModifiedBy])
VALUES ('A5B0C1D2-0000-4000-8000-000000000521', 'A5B0C1D2-0000-4000-8000-000000000511', N'CLIENT', 'CLIENT', N'A5B0C1D2-0000-4000-8000-000000000501', GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000522', 'A5B0C1D2-0000-4000-8000-000000000512', N'CLIENT', 'CLIENT', N'http://localhost:8080/forms/account/reset/', GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000523', 'A5B0C1D2-0000-4000-8000-000000000513', N'CLIENT', 'CLIENT', N'http://localhost:8080/forms/account/register/id/', GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000524', 'A5B0C1D2-0000-4000-8000-000000000514', N'CLIENT', 'CLIENT', N'http://localhost:8080/forms/account/register/', GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000525', 'A5B0C1D2-0000-4000-8000-000000000515', N'CLIENT', 'CLIENT', N'http://localhost:8080/portal/', GETDATE(), NULL, GETDATE(), NULL),
       ('A5B0C1D2-0000-4000-8000-000000000526', 'A5B0C1D2-0000-4000-8000-000000000516', N'CLIENT', 'CLIENT', N'http://localhost:8080/admin/', GETDATE(), NULL, GETDATE(), NULL);
GO
