-- Flags 14 and 15: the items of @ChallanID whose Status is @Status (every item where @Status is '').
SELECT ItemID, ItemNm, ItemDescription FROM tbChallanItem
WHERE @flag IN (14, 15) AND ChallanID = @ChallanID AND (@Status = '' OR Status = @Status)
ORDER BY ItemID;
