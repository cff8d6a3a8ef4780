-- Database SMSAllNew1 of ADVANCEDSMSALL: the tables and every stored procedure its data classes call.
-- Plain T-SQL for SQL Server. stubs/sqlserver runs this same file, so procedure bodies keep to
-- SELECT/INSERT/UPDATE/DELETE statements ended by ';' and IF <condition> ...; ELSE ...; on a parameter.
-- Where a caller passes an id, 0 inserts and any other id updates that row.
CREATE DATABASE SMSAllNew1
GO
USE SMSAllNew1
GO
-- The SQL login of App.config's connection string; RESTORE also needs dbcreator.
CREATE LOGIN sms WITH PASSWORD = 'sms', CHECK_POLICY = OFF
CREATE USER sms FOR LOGIN sms
ALTER ROLE db_owner ADD MEMBER sms
ALTER SERVER ROLE dbcreator ADD MEMBER sms
GO

CREATE TABLE PendingList (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Name varchar(100) NULL,
    MobileNo varchar(50) NOT NULL,
    GroupName varchar(100) NULL,
    DateTime smalldatetime NOT NULL,
    TypeofPendingNumbers char(1) NOT NULL,
    Message varchar(max) NULL
)
GO
CREATE TABLE BlockedList (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    BlockedNumbers varchar(50) NOT NULL,
    TypeofBlockedNumbers char(1) NOT NULL
)
GO
CREATE TABLE SMSReport (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    PortName varchar(50) NULL,
    PersonName varchar(100) NULL,
    GroupName varchar(100) NULL,
    MobileNo varchar(50) NOT NULL,
    Message varchar(max) NULL,
    DateTime smalldatetime NOT NULL,
    Status char(1) NOT NULL,
    TypeofReport char(1) NOT NULL
)
GO
CREATE TABLE States (
    StateId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    StateName varchar(100) NOT NULL
)
GO
CREATE TABLE StatesandProvider (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    StateId int NOT NULL,
    ProviderName varchar(100) NOT NULL,
    StartingNumber varchar(20) NOT NULL
)
GO
CREATE TABLE ScheduledMessages (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Fromdate smalldatetime NOT NULL,
    Todate smalldatetime NOT NULL,
    GroupName varchar(100) NULL,
    PersonName varchar(100) NULL,
    MobileNo varchar(50) NOT NULL,
    Message varchar(max) NULL,
    SchedulerName varchar(100) NULL,
    Sent char(1) NOT NULL DEFAULT 'N'
)
GO
CREATE TABLE GroupNames (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    GroupName varchar(100) NOT NULL,
    PersonName varchar(100) NULL,
    MobileNo varchar(50) NOT NULL
)
GO
CREATE TABLE SMSStorage (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Title varchar(100) NOT NULL,
    Message varchar(max) NULL
)
GO
CREATE TABLE LogTable (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    DateTime smalldatetime NOT NULL,
    Module varchar(100) NULL,
    Type varchar(50) NULL,
    Event varchar(200) NULL,
    UpdateReference varchar(max) NULL
)
GO
CREATE TABLE StoreSentSMS (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    PersonName varchar(100) NULL,
    MobileNo varchar(50) NOT NULL,
    Message varchar(max) NULL,
    DateTime smalldatetime NOT NULL
)
GO

-- PendingList: numbers left unsent ('N' sending, 'S' scheduler); Name and MobileNo come first.
CREATE PROCEDURE getPendingList
AS
BEGIN
    SELECT Name, MobileNo, GroupName, DateTime, TypeofPendingNumbers, Message FROM PendingList ORDER BY DateTime, Id;
END
GO
CREATE PROCEDURE getSchedulerPending
AS
BEGIN
    SELECT Name, MobileNo, GroupName, DateTime, TypeofPendingNumbers, Message FROM PendingList WHERE TypeofPendingNumbers = 'S' ORDER BY DateTime, Id;
END
GO
CREATE PROCEDURE insertPendingList
    @DateTime smalldatetime,
    @GroupName varchar(100),
    @Name varchar(100),
    @MobileNo varchar(50),
    @TypeofPendingNumbers char(1),
    @Message varchar(max)
AS
BEGIN
    INSERT INTO PendingList (Name, MobileNo, GroupName, DateTime, TypeofPendingNumbers, Message) VALUES (@Name, @MobileNo, @GroupName, @DateTime, @TypeofPendingNumbers, @Message);
END
GO
CREATE PROCEDURE deletependinglist
AS
BEGIN
    DELETE FROM PendingList;
END
GO
CREATE PROCEDURE DeletePendingList_DateWise
    @fromdate smalldatetime,
    @Todate smalldatetime,
    @TypeofPendingNumbers char(1)
AS
BEGIN
    DELETE FROM PendingList WHERE DateTime BETWEEN @fromdate AND @Todate AND TypeofPendingNumbers = @TypeofPendingNumbers;
END
GO
CREATE PROCEDURE deletependinglist_groupNameWise
    @GroupName varchar(100),
    @TypeofPendingNumbers char(1)
AS
BEGIN
    DELETE FROM PendingList WHERE GroupName = @GroupName AND TypeofPendingNumbers = @TypeofPendingNumbers;
END
GO

-- BlockedList: numbers never sent to ('N' sending, 'S' scheduler).
CREATE PROCEDURE getBlockedList
AS
BEGIN
    SELECT BlockedNumbers, TypeofBlockedNumbers FROM BlockedList ORDER BY Id;
END
GO
CREATE PROCEDURE InsertBlockedList
    @BlockedNumbers varchar(50),
    @TypeofBlockedNumbers char(1)
AS
BEGIN
    INSERT INTO BlockedList (BlockedNumbers, TypeofBlockedNumbers) VALUES (@BlockedNumbers, @TypeofBlockedNumbers);
END
GO
CREATE PROCEDURE DeleteBlockedList
    @BlockedNumbers varchar(50),
    @TypeofBlockedNumbers char(1)
AS
BEGIN
    DELETE FROM BlockedList WHERE BlockedNumbers = @BlockedNumbers AND TypeofBlockedNumbers = @TypeofBlockedNumbers;
END
GO

-- SMSReport: one row per processed message; Status 'Y' sent, 'N' failed; TypeofReport 'N' sending, 'S' scheduler.
CREATE PROCEDURE InsertUserSentDetails
    @PortName varchar(50),
    @PersonName varchar(100),
    @DateTime smalldatetime,
    @Message varchar(max),
    @MobileNo varchar(50),
    @Status char(1),
    @TypeofReport char(1),
    @GroupName varchar(100)
AS
BEGIN
    INSERT INTO SMSReport (PortName, PersonName, GroupName, MobileNo, Message, DateTime, Status, TypeofReport) VALUES (@PortName, @PersonName, @GroupName, @MobileNo, @Message, @DateTime, @Status, @TypeofReport);
END
GO
CREATE PROCEDURE getSMSSentDetails
    @fromdate smalldatetime,
    @todate smalldatetime,
    @TypeofReport char(1)
AS
BEGIN
    SELECT PortName, PersonName, GroupName, MobileNo, Message, DateTime, Status FROM SMSReport WHERE DateTime BETWEEN @fromdate AND @todate AND TypeofReport = @TypeofReport ORDER BY DateTime, Id;
END
GO
CREATE PROCEDURE DeleteSentSMSDetails
    @fromdate smalldatetime,
    @todate smalldatetime
AS
BEGIN
    DELETE FROM SMSReport WHERE DateTime BETWEEN @fromdate AND @todate AND TypeofReport = 'N';
END
GO
CREATE PROCEDURE DeleteScheduleReport
    @fromdate smalldatetime,
    @todate smalldatetime,
    @TypeofReport char(1)
AS
BEGIN
    DELETE FROM SMSReport WHERE DateTime BETWEEN @fromdate AND @todate AND TypeofReport = @TypeofReport;
END
GO

-- States and their providers' starting numbers (number generator).
CREATE PROCEDURE getStates
AS
BEGIN
    SELECT StateId, StateName FROM States ORDER BY StateName;
END
GO
CREATE PROCEDURE InsertStates
    @StateId int,
    @StateName varchar(100)
AS
BEGIN
    IF @StateId = 0
        INSERT INTO States (StateName) VALUES (@StateName);
    ELSE
        UPDATE States SET StateName = @StateName WHERE StateId = @StateId;
END
GO
CREATE PROCEDURE getStatesandporvider
AS
BEGIN
    SELECT p.Id, p.StateId, s.StateName, p.ProviderName, p.StartingNumber FROM StatesandProvider p INNER JOIN States s ON s.StateId = p.StateId ORDER BY s.StateName, p.ProviderName, p.StartingNumber;
END
GO
CREATE PROCEDURE InsertStatesandProvider
    @Id int,
    @StateId int,
    @ProviderName varchar(100),
    @StartingNumber varchar(20)
AS
BEGIN
    IF @Id = 0
        INSERT INTO StatesandProvider (StateId, ProviderName, StartingNumber) VALUES (@StateId, @ProviderName, @StartingNumber);
    ELSE
        UPDATE StatesandProvider SET StateId = @StateId, ProviderName = @ProviderName, StartingNumber = @StartingNumber WHERE Id = @Id;
END
GO

-- ScheduledMessages: one row per recipient; Sent turns 'Y' once the scheduler has queued it.
CREATE PROCEDURE InsertScheduledMessages
    @Fromdate smalldatetime,
    @Todate smalldatetime,
    @GroupName varchar(100),
    @PersonName varchar(100),
    @MobileNo varchar(50),
    @Message varchar(max),
    @SchedulerName varchar(100)
AS
BEGIN
    INSERT INTO ScheduledMessages (Fromdate, Todate, GroupName, PersonName, MobileNo, Message, SchedulerName) VALUES (@Fromdate, @Todate, @GroupName, @PersonName, @MobileNo, @Message, @SchedulerName);
END
GO
CREATE PROCEDURE getScheduledMessages
    @fromdate smalldatetime,
    @todate smalldatetime
AS
BEGIN
    SELECT ID, Fromdate, Todate, GroupName, PersonName, MobileNo, Message, SchedulerName FROM ScheduledMessages WHERE Fromdate BETWEEN @fromdate AND @todate AND Sent = 'N' ORDER BY Fromdate, ID;
END
GO
CREATE PROCEDURE UpdateScheduledMessages_IDWise
    @ID int
AS
BEGIN
    UPDATE ScheduledMessages SET Sent = 'Y' WHERE ID = @ID;
END
GO

-- GroupNames: the members of each contact group; DeleteGroups and DeleteGroupNames return what is left.
CREATE PROCEDURE getGroupNames
AS
BEGIN
    SELECT Id, GroupName, PersonName, MobileNo FROM GroupNames ORDER BY GroupName, Id;
END
GO
CREATE PROCEDURE getgroups
AS
BEGIN
    SELECT DISTINCT GroupName FROM GroupNames ORDER BY GroupName;
END
GO
CREATE PROCEDURE InsertGroupNames
    @Id int,
    @GroupName varchar(100),
    @Name varchar(100),
    @MobileNo varchar(50)
AS
BEGIN
    IF @Id = 0
        INSERT INTO GroupNames (GroupName, PersonName, MobileNo) VALUES (@GroupName, @Name, @MobileNo);
    ELSE
        UPDATE GroupNames SET GroupName = @GroupName, PersonName = @Name, MobileNo = @MobileNo WHERE Id = @Id;
END
GO
CREATE PROCEDURE DeleteGroups
    @GroupName varchar(100)
AS
BEGIN
    DELETE FROM GroupNames WHERE GroupName = @GroupName;
    SELECT DISTINCT GroupName FROM GroupNames ORDER BY GroupName;
END
GO
CREATE PROCEDURE DeleteGroupNames
    @Id int
AS
BEGIN
    DELETE FROM GroupNames WHERE Id = @Id;
    SELECT Id, GroupName, PersonName, MobileNo FROM GroupNames ORDER BY GroupName, Id;
END
GO

-- SMSStorage: message templates.
CREATE PROCEDURE getSMSStorage
AS
BEGIN
    SELECT ID, Title, Message FROM SMSStorage ORDER BY Title, ID;
END
GO
CREATE PROCEDURE InsertSMSStorage
    @ID int,
    @Title varchar(100),
    @Message varchar(max)
AS
BEGIN
    IF @ID = 0
        INSERT INTO SMSStorage (Title, Message) VALUES (@Title, @Message);
    ELSE
        UPDATE SMSStorage SET Title = @Title, Message = @Message WHERE ID = @ID;
END
GO
CREATE PROCEDURE DeleteSMSStorage
    @ID int
AS
BEGIN
    DELETE FROM SMSStorage WHERE ID = @ID;
END
GO

-- LogTable: the program's event log; a parameter sent without a value is stored as NULL.
CREATE PROCEDURE InsertLogTable
    @DateTime smalldatetime,
    @Module varchar(100) = NULL,
    @Type varchar(50) = NULL,
    @Event varchar(200) = NULL,
    @UpdateReference varchar(max) = NULL
AS
BEGIN
    INSERT INTO LogTable (DateTime, Module, Type, Event, UpdateReference) VALUES (@DateTime, @Module, @Type, @Event, @UpdateReference);
END
GO
CREATE PROCEDURE getLogTableDetails
    @fromdate smalldatetime,
    @todate smalldatetime
AS
BEGIN
    SELECT DateTime, Module, Type, Event, UpdateReference FROM LogTable WHERE DateTime BETWEEN @fromdate AND @todate ORDER BY DateTime, Id;
END
GO
CREATE PROCEDURE Delete_LogDetails
    @fromdate smalldatetime,
    @todate smalldatetime
AS
BEGIN
    DELETE FROM LogTable WHERE DateTime BETWEEN @fromdate AND @todate;
END
GO

-- StoreSentSMS: every sent message, newest first.
CREATE PROCEDURE StoreSMS
    @PersonName varchar(100),
    @MobileNo varchar(50),
    @Message varchar(max),
    @DateTime smalldatetime
AS
BEGIN
    INSERT INTO StoreSentSMS (PersonName, MobileNo, Message, DateTime) VALUES (@PersonName, @MobileNo, @Message, @DateTime);
END
GO
CREATE PROCEDURE GetStoreSMS
AS
BEGIN
    SELECT PersonName, MobileNo, Message, DateTime FROM StoreSentSMS ORDER BY DateTime DESC, Id DESC;
END
GO
