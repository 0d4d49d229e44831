-- Schema and seed data of CVMaster.sqlite (controlled vocabularies). The seed holds one code set
-- of each kind so that a new user can create a submission at once. Codes and OIDs under 1.2.3.4
-- are placeholders; only the keyword numbers, descriptions and "jp-study-type" are fixed by the
-- program.

CREATE TABLE ICHCoUKWDefType (
    CodesetName nvarchar NOT NULL,
    KWDefCode decimal(53,0) NOT NULL,
    KWDefCodeStr nvarchar,
    KWDefDescription nvarchar,
    KWDefCodeSystemOID nvarchar,
    CodesetType nvarchar,
    VisibleFlag bit,
    PRIMARY KEY (CodesetName, KWDefCode)
);

CREATE TABLE ICHCV (
    CodesetName nvarchar NOT NULL,
    KWDefCode decimal(53,0) NOT NULL,
    Code nvarchar NOT NULL,
    Description nvarchar,
    CodeSystemOID nvarchar,
    PRIMARY KEY (CodesetName, KWDefCode, Code)
);

CREATE TABLE RegionalCV (
    CodesetName nvarchar NOT NULL,
    CodeSystemName nvarchar NOT NULL,
    CodeSystemOID nvarchar,
    Code nvarchar NOT NULL,
    Description nvarchar,
    DescriptionJP nvarchar,
    PRIMARY KEY (CodesetName, CodeSystemName, Code)
);

CREATE TABLE UserDefinedCV (
    CodesetName nvarchar NOT NULL,
    KWDefCode decimal(53,0) NOT NULL,
    KWDefDescription nvarchar,
    KWDefCodeSystemOID nvarchar,
    Code nvarchar NOT NULL,
    Description nvarchar,
    CodeSystemOID nvarchar,
    PRIMARY KEY (CodesetName, KWDefCode, Code)
);

-- Keyword definitions: the numbers of the main window's property list (frmMain), 112-116 whose
-- values come from the ICH CV, 207 from the regional CV. 17 is the group title kept in keyword
-- history and sent again on a priority number update (XmlNodeExtension, HL7Document); 208 names
-- the regional code system of frmRelatedApplication and 209-212 those of the create dialog's codes
-- (frmCreate), 213 that of the review's product categories (frmReview), so every RegionalCV has a
-- definition.
INSERT INTO ICHCoUKWDefType VALUES ('ICH CV', 1, 'indication', 'indication', '1.2.3.4.1.1', 'User', 1);
INSERT INTO ICHCoUKWDefType VALUES ('ICH CV', 2, 'substance', 'substance', '1.2.3.4.1.2', 'User', 1);
INSERT INTO ICHCoUKWDefType VALUES ('ICH CV', 3, 'manufacturer', 'manufacturer', '1.2.3.4.1.3', 'User', 1);
INSERT INTO ICHCoUKWDefType VALUES ('ICH CV', 4, 'product', 'product name', '1.2.3.4.1.4', 'User', 1);
INSERT INTO ICHCoUKWDefType VALUES ('ICH CV', 5, 'dosageform', 'dosage form', '1.2.3.4.1.5', 'User', 1);
INSERT INTO ICHCoUKWDefType VALUES ('ICH CV', 6, 'excipient', 'excipient', '1.2.3.4.1.6', 'User', 1);
INSERT INTO ICHCoUKWDefType VALUES ('ICH CV', 7, 'stability', 'stability', '1.2.3.4.1.7', 'User', 1);
INSERT INTO ICHCoUKWDefType VALUES ('ICH CV', 8, 'container', 'container', '1.2.3.4.1.8', 'User', 1);
INSERT INTO ICHCoUKWDefType VALUES ('ICH CV', 9, 'study_id', 'study id', '1.2.3.4.1.9', 'User', 1);
INSERT INTO ICHCoUKWDefType VALUES ('ICH CV', 10, 'study_title', 'study title', '1.2.3.4.1.10', 'User', 1);
INSERT INTO ICHCoUKWDefType VALUES ('ICH CV', 11, 'site_id', 'site id', '1.2.3.4.1.11', 'User', 1);
INSERT INTO ICHCoUKWDefType VALUES ('ICH CV', 13, 'group_title', 'group title', '1.2.3.4.1.13', 'User', 1);
INSERT INTO ICHCoUKWDefType VALUES ('ICH CV', 17, 'group_title_history', 'group title history', '1.2.3.4.1.17', 'User', 0);
INSERT INTO ICHCoUKWDefType VALUES ('ICH CV', 112, 'species', 'species for non clinical study', '1.2.3.4.1.112', 'ICH', 1);
INSERT INTO ICHCoUKWDefType VALUES ('ICH CV', 113, 'route', 'route of administration for non clinical study', '1.2.3.4.1.113', 'ICH', 1);
INSERT INTO ICHCoUKWDefType VALUES ('ICH CV', 114, 'duration', 'duration', '1.2.3.4.1.114', 'ICH', 1);
INSERT INTO ICHCoUKWDefType VALUES ('ICH CV', 115, 'typeofcontrol', 'type of control', '1.2.3.4.1.115', 'ICH', 1);
INSERT INTO ICHCoUKWDefType VALUES ('ICH CV', 116, 'document_type', 'document type', '1.2.3.4.1.116', 'ICH', 1);
INSERT INTO ICHCoUKWDefType VALUES ('ICH CV', 207, 'jp_study_type', 'JP Study Type', '1.2.3.4.1.207', 'Regional', 1);
INSERT INTO ICHCoUKWDefType VALUES ('ICH CV', 208, 'jp_application_reference_reason', 'JP Application Reference Reason', '1.2.3.4.1.208', 'Regional', 0);
INSERT INTO ICHCoUKWDefType VALUES ('ICH CV', 209, 'jp_application_type', 'JP Application Type', '1.2.3.4.1.209', 'Regional', 0);
INSERT INTO ICHCoUKWDefType VALUES ('ICH CV', 210, 'jp_submission_type', 'JP Submission Type', '1.2.3.4.1.210', 'Regional', 0);
INSERT INTO ICHCoUKWDefType VALUES ('ICH CV', 211, 'jp_submission_unit_type', 'JP Submission Unit Type', '1.2.3.4.1.211', 'Regional', 0);
INSERT INTO ICHCoUKWDefType VALUES ('ICH CV', 212, 'jp_category_event', 'JP Category Event', '1.2.3.4.1.212', 'Regional', 0);
INSERT INTO ICHCoUKWDefType VALUES ('ICH CV', 213, 'jp_product_category', 'JP Product Category', '1.2.3.4.1.213', 'Regional', 0);

-- ICH CV code set: values of keywords 112-116.
INSERT INTO ICHCV VALUES ('ICH CV', 112, 'rat', 'Rat', '1.2.3.4.2.112');
INSERT INTO ICHCV VALUES ('ICH CV', 112, 'dog', 'Dog', '1.2.3.4.2.112');
INSERT INTO ICHCV VALUES ('ICH CV', 113, 'oral', 'Oral', '1.2.3.4.2.113');
INSERT INTO ICHCV VALUES ('ICH CV', 113, 'intravenous', 'Intravenous', '1.2.3.4.2.113');
INSERT INTO ICHCV VALUES ('ICH CV', 114, 'short', 'Short term', '1.2.3.4.2.114');
INSERT INTO ICHCV VALUES ('ICH CV', 114, 'long', 'Long term', '1.2.3.4.2.114');
INSERT INTO ICHCV VALUES ('ICH CV', 115, 'placebo', 'Placebo control', '1.2.3.4.2.115');
INSERT INTO ICHCV VALUES ('ICH CV', 115, 'active', 'Active control', '1.2.3.4.2.115');
INSERT INTO ICHCV VALUES ('ICH CV', 116, 'report', 'Study report', '1.2.3.4.2.116');
INSERT INTO ICHCV VALUES ('ICH CV', 116, 'protocol', 'Protocol', '1.2.3.4.2.116');

-- JP regional CV code set: the study type of keyword 207, the application reference reasons and
-- the application, submission, submission unit and category event codes, and product categories.
INSERT INTO RegionalCV VALUES ('JP Regional CV', 'JP Study Type', 'jp-study-type', '1', 'Clinical study', '臨床試験');
INSERT INTO RegionalCV VALUES ('JP Regional CV', 'JP Study Type', 'jp-study-type', '2', 'Non-clinical study', '非臨床試験');
INSERT INTO RegionalCV VALUES ('JP Regional CV', 'JP Application Reference Reason', 'jp-application-reference-reason', '1', 'Same product', '同一製品');
INSERT INTO RegionalCV VALUES ('JP Regional CV', 'JP Application Reference Reason', 'jp-application-reference-reason', '2', 'Combined review', '併合審査');
INSERT INTO RegionalCV VALUES ('JP Regional CV', 'JP Application Type', 'jp-application-type', '1', 'New drug application', '新医薬品承認申請');
INSERT INTO RegionalCV VALUES ('JP Regional CV', 'JP Application Type', 'jp-application-type', '2', 'Partial change application', '一部変更承認申請');
INSERT INTO RegionalCV VALUES ('JP Regional CV', 'JP Submission Type', 'jp-submission-type', '1', 'Initial application', '初回申請');
INSERT INTO RegionalCV VALUES ('JP Regional CV', 'JP Submission Type', 'jp-submission-type', '2', 'Response to inquiry', '照会回答');
INSERT INTO RegionalCV VALUES ('JP Regional CV', 'JP Submission Unit Type', 'jp-submission-unit-type', '1', 'Initial submission unit', '初回提出');
INSERT INTO RegionalCV VALUES ('JP Regional CV', 'JP Submission Unit Type', 'jp-submission-unit-type', '2', 'Replacement submission unit', '差換え提出');
INSERT INTO RegionalCV VALUES ('JP Regional CV', 'JP Category Event', 'jp-category-event', '1', 'Approval application', '承認申請');
INSERT INTO RegionalCV VALUES ('JP Regional CV', 'JP Product Category', 'jp-product-category', '1', 'Prescription drug', '医療用医薬品');
INSERT INTO RegionalCV VALUES ('JP Regional CV', 'JP Product Category', 'jp-product-category', '2', 'Over-the-counter drug', '一般用医薬品');

-- User Defined CV code set: a few values for the user-defined keywords.
INSERT INTO UserDefinedCV VALUES ('User Defined CV', 1, 'indication', '1.2.3.4.1.1', 'IND-001', 'Hypertension', '1.2.3.4.3.1');
INSERT INTO UserDefinedCV VALUES ('User Defined CV', 2, 'substance', '1.2.3.4.1.2', 'SUB-001', 'Substance A', '1.2.3.4.3.2');
INSERT INTO UserDefinedCV VALUES ('User Defined CV', 3, 'manufacturer', '1.2.3.4.1.3', 'MAN-001', 'Manufacturer A', '1.2.3.4.3.3');
INSERT INTO UserDefinedCV VALUES ('User Defined CV', 4, 'product name', '1.2.3.4.1.4', 'PRD-001', 'Product A', '1.2.3.4.3.4');
INSERT INTO UserDefinedCV VALUES ('User Defined CV', 5, 'dosage form', '1.2.3.4.1.5', 'DF-001', 'Tablet', '1.2.3.4.3.5');
INSERT INTO UserDefinedCV VALUES ('User Defined CV', 6, 'excipient', '1.2.3.4.1.6', 'EXC-001', 'Lactose', '1.2.3.4.3.6');
INSERT INTO UserDefinedCV VALUES ('User Defined CV', 7, 'stability', '1.2.3.4.1.7', 'STB-001', 'Long-term stability', '1.2.3.4.3.7');
INSERT INTO UserDefinedCV VALUES ('User Defined CV', 8, 'container', '1.2.3.4.1.8', 'CON-001', 'Blister pack', '1.2.3.4.3.8');
INSERT INTO UserDefinedCV VALUES ('User Defined CV', 9, 'study id', '1.2.3.4.1.9', 'STUDY-001', 'Study 001', '1.2.3.4.3.9');
INSERT INTO UserDefinedCV VALUES ('User Defined CV', 13, 'group title', '1.2.3.4.1.13', 'GRP-001', 'Group 1', '1.2.3.4.3.13');
INSERT INTO UserDefinedCV VALUES ('User Defined CV', 13, 'group title', '1.2.3.4.1.13', 'GRP-002', 'Group 2', '1.2.3.4.3.13');
