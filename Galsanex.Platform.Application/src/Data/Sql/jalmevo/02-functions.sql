-- The dbo functions the platform's code calls on the jalmevo database, written from their callers.
-- Batches are separated by GO.

-- static_colors: DonationWidget.App.GetChartsForMonthlyTotals selects it as a bar's Color (and
-- Outline) for the chart: it turns one of the theme's stat colour variables, 'var(--tw-stat-col-N)',
-- into the fixed colour a chart can draw, the five chart colours of Galsanex.Common.Lib.Colors in
-- their order there. Any other value is given back as it came.
CREATE FUNCTION [dbo].[static_colors] (@color nvarchar(100))
RETURNS nvarchar(100)
AS
BEGIN
    RETURN CASE @color
        WHEN N'var(--tw-stat-col-1)' THEN N'#FF6A13'
        WHEN N'var(--tw-stat-col-2)' THEN N'#C9A227'
        WHEN N'var(--tw-stat-col-3)' THEN N'#8DB600'
        WHEN N'var(--tw-stat-col-4)' THEN N'#1E90FF'
        WHEN N'var(--tw-stat-col-5)' THEN N'#6A0DAD'
        ELSE @color
    END;
END
GO

-- WidgetDashboards_GetMonthRanges: PlatformDataContext maps it as a composable function of two
-- DateTime parameters whose rows are WidgetDashboards_GetMonthRangesResult (month datetime NOT NULL,
-- month_name nvarchar(50)). One row for each month from the month of @begindate to that of
-- @enddate: the first day of the month, and its name with its year ('September 2024'), which the
-- monthly totals chart shows under each pair of bars. No rows when either date is NULL or the
-- range is empty.
CREATE FUNCTION [dbo].[WidgetDashboards_GetMonthRanges] (@begindate datetime, @enddate datetime)
RETURNS @months TABLE ([month] datetime NOT NULL, [month_name] nvarchar(50) NULL)
AS
BEGIN
    DECLARE @month datetime = DATEFROMPARTS(YEAR(@begindate), MONTH(@begindate), 1);
    WHILE @month <= @enddate
    BEGIN
        INSERT INTO @months ([month], [month_name])
        VALUES (@month, DATENAME(month, @month) + N' ' + DATENAME(year, @month));
        SET @month = DATEADD(month, 1, @month);
    END
    RETURN;
END
GO
