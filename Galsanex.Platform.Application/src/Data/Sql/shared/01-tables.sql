-- The tables of the shared database (connection string shared): the three row classes that
-- GalsanexSharedDataContext opens, as their [Table] and [Column] attributes give them.
-- Batches are separated by GO.

CREATE TABLE [dbo].[tw_UserAction] (
    [UserActionID] uniqueidentifier NOT NULL,
    [OccurredAt] datetime NOT NULL,
    [ClientID] uniqueidentifier NOT NULL,
    [UserID] uniqueidentifier NULL,
    [Username] nvarchar(200) NULL,
    [UserHost] nvarchar(100) NOT NULL,
    [UserPage] nvarchar(200) NOT NULL,
    [SiteType] nvarchar(20) NULL,
    [UserAgent] nvarchar(2000) NOT NULL,
    [UserBrowser] nvarchar(50) NOT NULL,
    [UserIP] nvarchar(20) NOT NULL,
    [UserActionType] nvarchar(100) NULL,
    [ViewName] nvarchar(1000) NULL,
    [Parameters] nvarchar(max) NULL,
    [ParametersZipped] varbinary(max) NULL,
    CONSTRAINT [PK_tw_UserAction] PRIMARY KEY ([UserActionID])
);
GO

CREATE TABLE [dbo].[tw_WorldCountry] (
    [WorldCountryID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [IsoCode] varchar(10) NOT NULL,
    [Order] int NOT NULL,
    [Longitude] float NULL,
    [Latitude] float NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_WorldCountry] PRIMARY KEY ([WorldCountryID])
);
GO

CREATE TABLE [dbo].[tw_WorldRegion] (
    [WorldRegionID] uniqueidentifier NOT NULL,
    [WorldCountryID] uniqueidentifier NOT NULL,
    [Title] nvarchar(100) NOT NULL,
    [StateCode] nvarchar(100) NOT NULL,
    [Order] int NOT NULL,
    [Longitude] float NULL,
    [Latitude] float NULL,
    [Created] datetime NOT NULL,
    [CreatedBy] uniqueidentifier NULL,
    [Modified] datetime NOT NULL,
    [ModifiedBy] uniqueidentifier NULL,
    CONSTRAINT [PK_tw_WorldRegion] PRIMARY KEY ([WorldRegionID])
);
GO
