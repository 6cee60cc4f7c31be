-- Flags 3 and 7: the test method, the tester and the remark of @TestID and @TestTypeId.
SELECT tm.TestMethodNm, u.UserNm, tm.Remark
FROM tbTestMethod tm LEFT JOIN tbUserMaster u ON u.UserID = tm.UserID
WHERE @flag IN (3, 7) AND tm.TestID = @TestID AND tm.TestTypeID = @TestTypeId;
