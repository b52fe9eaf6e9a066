-- Run data of the cash-flow example: the FINANSTEMP rows of a demo company, March and April 2024.
DELETE FROM FINANSTEMP
INSERT INTO FINANSTEMP (TARIH, TIP, ACIKLAMA, POZITIF_TUTAR, NEGATIF_TUTAR) VALUES
    ('2024-03-01T00:00:00', 1, 'Cash on hand', 25000, 0),
    ('2024-03-04T00:00:00', 2, 'Check 1021 from Yildiz Ltd', 4800, 0),
    ('2024-03-11T00:00:00', 5, 'Note to Kaya Metal', 0, 3200),
    ('2024-03-15T00:00:00', 0, 'Loan instalment', 0, 5000),
    ('2024-03-20T00:00:00', 9, 'Receivable, Demir AS', 7300, 0),
    ('2024-03-28T00:00:00', 8, 'Payable, Aksoy Tekstil', 0, 2150),
    ('2024-04-02T00:00:00', 6, 'Order 558', 9900, 0),
    ('2024-04-09T00:00:00', 3, 'Note from Yildiz Ltd', 3000, 0),
    ('2024-04-15T00:00:00', 0, 'Loan instalment', 0, 5000),
    ('2024-04-22T00:00:00', 7, 'Purchase order 311', 0, 6400),
    ('2024-04-30T00:00:00', 12, 'Deposit interest', 180, 0)
