-- The tables of the features database (connection string features): the row classes that Feature,
-- FeatureContentFile, FeatureLink, FeatureProcedure, FeatureModule, FeatureNote and FeatureVersion
-- read through PlatformDataContext on that connection, as their [Table] and [Column] attributes give them.
-- Batches are separated by GO.

CREATE TABLE [dbo].[tw_Feature] (
    [FeatureID] uniqueidentifier NOT NULL,
    [ParentFeatureID] uniqueidentifier NULL,
    [Title] nvarchar(100) NOT NULL,
    [Html] nvarchar(max) NULL,
    [FeatureVersionID] uniqueidentifier NOT NULL,
    [Order] int NOT NULL,
    [ShowOnHelpSite] bit NOT NULL,
    [Complete] bit NOT NULL,
    [ViewName] nvarchar(1000) NULL,
    [StateCommand] varchar(100) NULL,
    [LayoutCommand] varchar(100) NULL,
    [VideoEmbedCode] nvarchar(100) NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_Feature] PRIMARY KEY ([FeatureID])
);
GO

CREATE TABLE [dbo].[tw_FeatureContentFile] (
    [FeatureContentFileID] uniqueidentifier NOT NULL,
    [ParentID] uniqueidentifier NOT NULL,
    [Location] nvarchar(1000) NOT NULL,
    [ThumbLocation] nvarchar(max) NULL,
    [Title] nvarchar(max) NULL,
    [Order] int NOT NULL,
    [Default] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_FeatureContentFile] PRIMARY KEY ([FeatureContentFileID])
);
GO

CREATE TABLE [dbo].[tw_FeatureLink] (
    [FeatureLinkID] uniqueidentifier NOT NULL,
    [FeatureID] uniqueidentifier NOT NULL,
    [LinkedFeatureID] uniqueidentifier NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_FeatureLink] PRIMARY KEY ([FeatureLinkID])
);
GO

CREATE TABLE [dbo].[tw_FeatureModule] (
    [FeatureModuleID] uniqueidentifier NOT NULL,
    [FeatureID] uniqueidentifier NOT NULL,
    [ModuleCode] nvarchar(50) NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_FeatureModule] PRIMARY KEY ([FeatureModuleID])
);
GO

CREATE TABLE [dbo].[tw_FeatureNote] (
    [FeatureNoteID] uniqueidentifier NOT NULL,
    [FeatureID] uniqueidentifier NOT NULL,
    [Note] nvarchar(max) NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_FeatureNote] PRIMARY KEY ([FeatureNoteID])
);
GO

CREATE TABLE [dbo].[tw_FeatureProcedure] (
    [FeatureProcedureID] uniqueidentifier NOT NULL,
    [FeatureID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Html] nvarchar(max) NULL,
    [Href] nvarchar(255) NULL,
    [ShowOnHelpSite] bit NOT NULL,
    [Order] int NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_FeatureProcedure] PRIMARY KEY ([FeatureProcedureID])
);
GO

CREATE TABLE [dbo].[tw_FeatureVersion] (
    [FeatureVersionID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [Description] nvarchar(max) NULL,
    [MilestoneDate] nvarchar(max) NOT NULL,
    [Default] bit NOT NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_FeatureVersion] PRIMARY KEY ([FeatureVersionID])
);
GO
