-- Rows every database starts with: the attendance calculation methods that the status rules
-- look up by name.
INSERT INTO AttendanceCalculationMethod (Name, IsTimeRequired)
SELECT 'Any Time', 1 WHERE NOT EXISTS (SELECT 1 FROM AttendanceCalculationMethod WHERE Name = 'Any Time');
INSERT INTO AttendanceCalculationMethod (Name, IsTimeRequired)
SELECT 'Required Both', 1 WHERE NOT EXISTS (SELECT 1 FROM AttendanceCalculationMethod WHERE Name = 'Required Both');
INSERT INTO AttendanceCalculationMethod (Name, IsTimeRequired)
SELECT 'Required InTime', 1 WHERE NOT EXISTS (SELECT 1 FROM AttendanceCalculationMethod WHERE Name = 'Required InTime');
