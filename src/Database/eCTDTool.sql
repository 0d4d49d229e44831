-- Schema of eCTDTool.sqlite (submissions, document pool, UUIDs). The database starts empty.
-- Column names equal the entity properties: DataPool.LatestSubmissions reads "SELECT S.* FROM
-- Submission S" straight into Submission objects.

CREATE TABLE Submission (
    eCTDReceiptNumber nvarchar,
    ApplicationExtension nvarchar,
    ApplicationUUID nvarchar NOT NULL,
    SubmissionExtension nvarchar,
    SubmissionUUID nvarchar NOT NULL,
    SubmissionUnitExtension nvarchar,
    SubmissionUnitUUID nvarchar,
    Sequence decimal(53,0) NOT NULL,
    ICHCV nvarchar,
    RegionalCV nvarchar,
    UserCV nvarchar,
    filePath nvarchar,
    PRIMARY KEY (ApplicationUUID, SubmissionUUID, Sequence)
);

-- Every root ID registered for a submission unit (DataPool.RegisterUUID).
CREATE TABLE UUID (
    ApplicationUUID nvarchar NOT NULL,
    SubmissionUUID nvarchar NOT NULL,
    SubmissionUnitUUID nvarchar NOT NULL,
    UUIDValue nvarchar NOT NULL,
    Type nvarchar NOT NULL,
    PRIMARY KEY (ApplicationUUID, SubmissionUUID, SubmissionUnitUUID, UUIDValue, Type)
);

-- Where each file was written by the last output (DataPool.OutputFile).
CREATE TABLE OutputDocument (
    FileName nvarchar NOT NULL,
    DocumentID nvarchar NOT NULL,
    OutputPath nvarchar,
    PRIMARY KEY (FileName, DocumentID)
);

-- One row per file in the DocumentPool folder.
CREATE TABLE Document (
    FileName nvarchar NOT NULL PRIMARY KEY,
    DocumentID nvarchar,
    SourceFileName nvarchar,
    Hash nvarchar,
    Size nvarchar
);

-- One title per document ID, shared by all its uses.
CREATE TABLE DocumentTitle (
    DocumentID nvarchar NOT NULL PRIMARY KEY,
    Title nvarchar
);

-- One placement of a pool file under a CoU; FileName refers to Document, DocumentID to
-- DocumentTitle.
CREATE TABLE DocumentUse (
    ID nvarchar NOT NULL PRIMARY KEY,
    FileName nvarchar NOT NULL,
    DocumentID nvarchar NOT NULL,
    CoUID nvarchar,
    CoUCode nvarchar,
    ApplicationUUID nvarchar,
    SubmissionUUID nvarchar,
    SubmissionUnitUUID nvarchar,
    IsOriginal bit NOT NULL,
    IsSuspend bit NOT NULL
);

-- Read-only list for the document pool: one row per DocumentUse with its title, its file's
-- source name and hash, and the extensions and sequence of its submission unit. Until the
-- unit's Submission row is saved the extensions are NULL and Sequence is 0 (the entity's
-- Sequence cannot hold NULL).
CREATE VIEW DocumentPoolView AS
SELECT U.ID, U.FileName, U.DocumentID, T.Title, U.CoUID, U.CoUCode,
       U.ApplicationUUID, U.SubmissionUUID, U.SubmissionUnitUUID, U.IsOriginal, U.IsSuspend,
       D.SourceFileName, D.Hash AS SHA256Hash,
       S.ApplicationExtension, S.SubmissionExtension, S.SubmissionUnitExtension, IFNULL(S.Sequence, 0) AS Sequence
FROM DocumentUse U
LEFT JOIN DocumentTitle T ON T.DocumentID = U.DocumentID
LEFT JOIN Document D ON D.FileName = U.FileName
LEFT JOIN Submission S ON S.ApplicationUUID = U.ApplicationUUID
    AND S.SubmissionUUID = U.SubmissionUUID AND S.SubmissionUnitUUID = U.SubmissionUnitUUID;
