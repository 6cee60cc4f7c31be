-- Test data: challan 1 (10-Mar-2026, logged at 14:30) with a tested and an untested item, challan 2
-- of another customer two days later.
INSERT INTO tbCustMaster VALUES (1, 'Plot 34, Industrial Estate, Example City'), (2, 'Unit 7, Foundry Road');
INSERT INTO tbSpecification VALUES (1, 'EN-10222-5 Gr.1.4404');
INSERT INTO tbChallanMaster VALUES (1, 'CH-101', '2026-03-10 14:30:00', 1, 'Contoso Forgings'), (2, 'CH-202', '2026-03-12 09:00:00', 2, 'Fabrikam Castings');
INSERT INTO tbChallanItem VALUES (1, 1, 'S-1001', 'Rod Sample H.No.FS-9007', 1, 'Tested'), (2, 1, 'S-1002', 'Bar offcut', 1, 'Received'), (3, 2, 'S-2001', '', 1, 'Tested');
INSERT INTO tbUnitMaster VALUES (1, 'wt%');
INSERT INTO tbTestTypeMaster VALUES (1, 'Chemical Analysis');
INSERT INTO tbTestParaMaster VALUES (1, 1, 'Carbon', 1), (2, 1, 'Chromium', 1), (3, 1, 'Nickel', NULL);
INSERT INTO tbSpecificationDetails VALUES (1, 1, NULL, '0.03'), (1, 2, '16.5', '18.5'), (1, 3, '10', NULL);
INSERT INTO tbUserMaster VALUES (1, 'R. Sharma');
INSERT INTO tbSampleTest VALUES (1, 1), (2, 3);
INSERT INTO tbSampleTestType VALUES (1, 1, 2), (2, 1, 2);
INSERT INTO tbSampleTestDetails VALUES (1, 1, 1, 1, '0.021'), (1, 1, 1, 2, '0.023'), (1, 1, 2, 1, '17.2'), (1, 1, 2, 2, '17.4'), (2, 1, 1, 1, '0.025');
INSERT INTO tbTestMethod VALUES (1, 1, 'ASTM E1086 spark emission', 1, 'Conforms to specification'), (2, 1, 'ASTM E1086 spark emission', 1, 'Satisfactory');
