-- The ASP.NET membership and role rows of the installation's one administrator, in the tables of
-- the framework's membership schema (aspnet_Applications, aspnet_Users, aspnet_Membership,
-- aspnet_Roles, aspnet_UsersInRoles) that SqlMembershipProvider and SqlRoleProvider read for the
-- application "/" of web.config. User admin, password Blue-Harbor-2468, in the role Galsanex
-- Administrator; its UserId is the tw_User row's UserID of 03-rows.sql.
-- The password is kept in PasswordFormat 0 (clear): the provider checks a password in the format
-- its row gives, and a hashed one (format 1) is keyed on Mono by the machine's own auto-generated
-- machineKey (HMACSHA256), so no hash written here would match on another machine. A password set
-- later through the site is stored in the format web.config gives (Hashed). Change it after the
-- first sign-in. 1754-01-01 stands for "never", as the providers write it.
-- Batches are separated by GO.

INSERT INTO [dbo].[aspnet_Applications] ([ApplicationName], [LoweredApplicationName], [ApplicationId], [Description])
VALUES (N'/', N'/', 'A5B0C1D2-0000-4000-8000-000000000001', NULL);
GO

INSERT INTO [dbo].[aspnet_Users] ([ApplicationId], [UserId], [UserName], [LoweredUserName], [MobileAlias], [IsAnonymous], [LastActivityDate])
VALUES ('A5B0C1D2-0000-4000-8000-000000000001', 'A5B0C1D2-0000-4000-8000-000000000002', N'admin', N'admin', NULL, 0, GETUTCDATE());
GO

INSERT INTO [dbo].[aspnet_Membership] ([ApplicationId], [UserId], [Password], [PasswordFormat], [PasswordSalt], [MobilePIN], [Email], [LoweredEmail], [PasswordQuestion], [PasswordAnswer], [IsApproved], [IsLockedOut], [CreateDate], [LastLoginDate], [LastPasswordChangedDate], [LastLockoutDate], [FailedPasswordAttemptCount], [FailedPasswordAttemptWindowStart], [FailedPasswordAnswerAttemptCount], [FailedPasswordAnswerAttemptWindowStart], [Comment])
VALUES ('A5B0C1D2-0000-4000-8000-000000000001', 'A5B0C1D2-0000-4000-8000-000000000002', N'Blue-Harbor-2468', 0, N'AAAAAAAAAAAAAAAAAAAAAA==', NULL, NULL, NULL, NULL, NULL, 1, 0, GETUTCDATE(), GETUTCDATE(), GETUTCDATE(), '17540101', 0, '17540101', 0, '17540101', NULL);
GO

INSERT INTO [dbo].[aspnet_Roles] ([ApplicationId], [RoleId], [RoleName], [LoweredRoleName], [Description])
VALUES ('A5B0C1D2-0000-4000-8000-000000000001', 'A5B0C1D2-0000-4000-8000-000000000004', N'Galsanex Administrator', N'galsanex administrator', NULL);
GO

INSERT INTO [dbo].[aspnet_UsersInRoles] ([UserId], [RoleId])
VALUES ('A5B0C1D2-0000-4000-8000-000000000002', 'A5B0C1D2-0000-4000-8000-000000000004');
GO
