-- The mass report's tables, with the columns that the page's queries and the stored procedures
-- read. Run with the sqlcmd stand-in: ChallanDate compares as a date through COLLATE SQLDATE.
CREATE TABLE tbCustMaster (CustID INTEGER PRIMARY KEY, CustAddress VARCHAR(250));
CREATE TABLE tbSpecification (SpecID INTEGER PRIMARY KEY, SpecNm VARCHAR(250));
CREATE TABLE tbChallanMaster (ChallanID INTEGER PRIMARY KEY, Cust_ChallanNo VARCHAR(50), ChallanDate DATETIME COLLATE SQLDATE, CustID INTEGER REFERENCES tbCustMaster (CustID), CustNm VARCHAR(150));
-- Specification holds the SpecID of the item's specification.
CREATE TABLE tbChallanItem (ItemID INTEGER PRIMARY KEY, ChallanID INTEGER REFERENCES tbChallanMaster (ChallanID), ItemNm VARCHAR(100), ItemDescription VARCHAR(500), Specification INTEGER REFERENCES tbSpecification (SpecID), Status VARCHAR(20));
CREATE TABLE tbUnitMaster (UnitID INTEGER PRIMARY KEY, UnitNm VARCHAR(50));
CREATE TABLE tbTestTypeMaster (TestTypeID INTEGER PRIMARY KEY, TestTypeNm VARCHAR(150));
CREATE TABLE tbTestParaMaster (ParaID INTEGER PRIMARY KEY, TestTypeID INTEGER REFERENCES tbTestTypeMaster (TestTypeID), ParaNm VARCHAR(150), Unit INTEGER REFERENCES tbUnitMaster (UnitID));
-- The required range that a specification sets for a parameter; either bound may be missing.
CREATE TABLE tbSpecificationDetails (SpecID INTEGER REFERENCES tbSpecification (SpecID), ParaID INTEGER REFERENCES tbTestParaMaster (ParaID), MinValue VARCHAR(20), MaxValue VARCHAR(20));
CREATE TABLE tbUserMaster (UserID INTEGER PRIMARY KEY, UserNm VARCHAR(150));
CREATE TABLE tbSampleTest (TestID INTEGER PRIMARY KEY, ItemID INTEGER REFERENCES tbChallanItem (ItemID));
-- Quantity: how many results the test type takes for the test.
CREATE TABLE tbSampleTestType (TestID INTEGER REFERENCES tbSampleTest (TestID), TestTypeID INTEGER REFERENCES tbTestTypeMaster (TestTypeID), Quantity INTEGER NOT NULL);
CREATE TABLE tbSampleTestDetails (TestID INTEGER REFERENCES tbSampleTest (TestID), TestTypeID INTEGER, ParaID INTEGER REFERENCES tbTestParaMaster (ParaID), SampleIterationNo INTEGER, Result VARCHAR(50));
-- UserID is the tester.
CREATE TABLE tbTestMethod (TestID INTEGER REFERENCES tbSampleTest (TestID), TestTypeID INTEGER, TestMethodNm VARCHAR(250), UserID INTEGER REFERENCES tbUserMaster (UserID), Remark VARCHAR(500));
