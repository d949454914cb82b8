CREATE TABLE Config
(
    configCode nvarchar(50) NOT NULL PRIMARY KEY,
    configName nvarchar(100),
    configValues nvarchar(500)
)
GO
CREATE PROCEDURE proc_Save @configCode nvarchar(50), @configName nvarchar(100), @configValues nvarchar(500)
AS
    INSERT INTO Config (configCode, configName, configValues) VALUES (@configCode, @configName, @configValues)
GO
CREATE PROCEDURE proc_ModifyConfig @configCode nvarchar(50), @configName nvarchar(100), @configValues nvarchar(500)
AS
    UPDATE Config SET configName = @configName, configValues = @configValues WHERE configCode = @configCode
GO
CREATE PROCEDURE proc_DeleteConfig @configCode nvarchar(50)
AS
    DELETE FROM Config WHERE configCode = @configCode
GO
