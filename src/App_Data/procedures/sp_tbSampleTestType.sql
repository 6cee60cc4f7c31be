-- Flag 3: how many results test type @TestTypeID of test @TestID takes.
SELECT Quantity FROM tbSampleTestType WHERE @flag = 3 AND TestID = @TestID AND TestTypeID = @TestTypeID;
