-- Flag 3: for an @ItemID that has a test, ResultId 1 and its TestID in OutParaID; no row otherwise.
SELECT 1 AS ResultId, TestID AS OutParaID FROM tbSampleTest WHERE @flag = 3 AND ItemID = @ItemID;
