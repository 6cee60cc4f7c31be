-- Flag 11: the stored results of @ItemID for @ParaID and @TestTypeID, one row per sample iteration.
-- Flags 12 and 13: one row per test and test type of @ItemID, with TestTypeNm.
SELECT d.TestID, d.TestTypeID, NULL AS TestTypeNm, d.ParaID, d.Result, d.SampleIterationNo
FROM tbSampleTestDetails d INNER JOIN tbSampleTest st ON st.TestID = d.TestID
WHERE @flag = 11 AND st.ItemID = @ItemID AND d.ParaID = @ParaID AND d.TestTypeID = @TestTypeID
UNION ALL
SELECT st.TestID, stt.TestTypeID, tt.TestTypeNm, NULL, NULL, NULL
FROM tbSampleTest st INNER JOIN tbSampleTestType stt ON stt.TestID = st.TestID
INNER JOIN tbTestTypeMaster tt ON tt.TestTypeID = stt.TestTypeID
WHERE @flag IN (12, 13) AND st.ItemID = @ItemID
ORDER BY 1, 2, 6;
