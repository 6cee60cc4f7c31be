-- Flags 9 and 10: the parameters of @TestTypeID, with the range that the specification of the item
-- in @ParaID sets for each ('' where none is set).
SELECT p.ParaID, p.ParaNm, p.Unit, u.UnitNm, IFNULL(sd.MinValue, '') AS MinValue, IFNULL(sd.MaxValue, '') AS MaxValue
FROM tbTestParaMaster p LEFT JOIN tbUnitMaster u ON u.UnitID = p.Unit
LEFT JOIN tbSpecificationDetails sd ON sd.ParaID = p.ParaID
  AND sd.SpecID = (SELECT Specification FROM tbChallanItem WHERE ItemID = @ParaID)
WHERE @flag IN (9, 10) AND p.TestTypeID = @TestTypeID
ORDER BY p.ParaID;
