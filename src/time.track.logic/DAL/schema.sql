-- Schema of the time.track.logic database (PostgreSQL): the tables and columns that DbMethods reads and writes.
-- Load it once into an empty database:  psql "$DATABASE" -f schema.sql

CREATE TABLE Users (
    idUsers uuid PRIMARY KEY,
    name text NOT NULL DEFAULT '',
    username text NOT NULL DEFAULT '',
    active boolean NOT NULL DEFAULT true,
    idEmployees uuid
);

CREATE TABLE Parameters (
    idParameters uuid PRIMARY KEY,
    ignoreSecondsOfMovements boolean NOT NULL DEFAULT true,
    workHoursOnlyInScheduleTime boolean NOT NULL DEFAULT false,
    movementsInToleranceCountToWork boolean NOT NULL DEFAULT false,
    movementsInBreakToleranceCountToWork boolean NOT NULL DEFAULT false,
    useScheduleTimeIfMovementsInTolerancePeriod boolean NOT NULL DEFAULT false,
    automaticOutOnDayEnd boolean NOT NULL DEFAULT false,
    automaticCloseTask boolean NOT NULL DEFAULT false,
    fullEffectiveHours boolean NOT NULL DEFAULT false,
    toleranceTimeDoesNotCountToEffectiveHours boolean NOT NULL DEFAULT false,
    timeToRemoveOnDayWithoutSchedule integer NOT NULL DEFAULT 0,
    minWorkTimeOnDayWithoutScheduleToRemoveTime integer NOT NULL DEFAULT 0,
    ignoreHolidays boolean NOT NULL DEFAULT false,
    holidayAsNormalDayIfEmployeeHasSchedule boolean NOT NULL DEFAULT false,
    absenceInNotApprove boolean NOT NULL DEFAULT false,
    absenceInNotFullWork boolean NOT NULL DEFAULT true,
    maxAbsencesWorkDays integer NOT NULL DEFAULT 0,
    automaticApproveSystemFaults boolean NOT NULL DEFAULT true,
    alwaysDiscountLateTime boolean NOT NULL DEFAULT false,
    breakCountToLateTime boolean NOT NULL DEFAULT false,
    maxLateMonth integer NOT NULL DEFAULT 0,
    toleranceCountToLateEntry boolean NOT NULL DEFAULT false,
    toleranceCountToEarlyExit boolean NOT NULL DEFAULT false,
    faultInCaseOfMissingFixedSchedule boolean NOT NULL DEFAULT false,
    addAbsenceIfNoBreakMovements boolean NOT NULL DEFAULT false,
    addAbsenceIfBreakLongerThanDuration boolean NOT NULL DEFAULT false,
    addAbsencesAndExtraHoursInExemptSchedules boolean NOT NULL DEFAULT false,
    approvalExtraHoursRequired boolean NOT NULL DEFAULT false,
    hiddeExtraHoursOnDayWithSchedule boolean NOT NULL DEFAULT false,
    allWorkingTimeOutsideTheSchedulePeriodIsConsideredExtraHours boolean NOT NULL DEFAULT false,
    discountOneHourDinnerAfter20h boolean NOT NULL DEFAULT false,
    extraHoursDiscountTolerancePeriod boolean NOT NULL DEFAULT false,
    minExtraHoursWorkDays integer NOT NULL DEFAULT 0,
    valueToDiscountFromExtraHours integer NOT NULL DEFAULT 0,
    maxExtraHoursWorkDays integer NOT NULL DEFAULT 0,
    maxExtraHoursNotWorkDays integer NOT NULL DEFAULT 0,
    maxExtraHoursWeek integer NOT NULL DEFAULT 0,
    maxExtraHoursMonth integer NOT NULL DEFAULT 0,
    maxExtraHoursYear integer NOT NULL DEFAULT 0,
    vacationsCode text NOT NULL DEFAULT 'FER',
    vacationsTextColor text NOT NULL DEFAULT 'Black',
    vacationsBackColor text NOT NULL DEFAULT 'LightGreen',
    holidaysTextColor text NOT NULL DEFAULT 'Black',
    holidaysBackColor text NOT NULL DEFAULT 'LightCoral',
    weekendsTextColor text NOT NULL DEFAULT 'Black',
    weekendsBackColor text NOT NULL DEFAULT 'LightGray',
    exceptionsTextColor text NOT NULL DEFAULT 'Red',
    approvalsTextColor text NOT NULL DEFAULT 'DarkOrange'
);

-- The employee's parameters (EmployeeParametersDto) are columns of Employees
CREATE TABLE Employees (
    idEmployees uuid PRIMARY KEY,
    number integer NOT NULL DEFAULT 0,
    name text NOT NULL DEFAULT '',
    active boolean NOT NULL DEFAULT true,
    country uuid NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
    workCity uuid NOT NULL DEFAULT '34e64f4f-07a3-4723-a660-27a1eef32f0d',
    ignoreHolidays boolean NOT NULL DEFAULT false,
    ignoreExtraHours boolean NOT NULL DEFAULT false,
    removeLunchHour integer NOT NULL DEFAULT 0,
    oneMoveADay boolean NOT NULL DEFAULT false,
    mandatoryToMake2Movements boolean NOT NULL DEFAULT false,
    mandatoryToMake4Movements boolean NOT NULL DEFAULT false,
    hourPackageDayToUse text NOT NULL DEFAULT 'Seg;Ter;Qua;Qui;Sex;Sab;Dom;Fer',
    hoursPackageAutomaticallyApproved boolean NOT NULL DEFAULT true,
    hourPackageNeedEmployeeJustification boolean NOT NULL DEFAULT false,
    hourPackageMaxMonthMinutes integer NOT NULL DEFAULT 0,
    hourPackageMaxMonthPass integer NOT NULL DEFAULT 0,
    hourPackageMaxQuarterPass integer NOT NULL DEFAULT 0
);

-- Times of day and durations are timestamps on 2001-01-01 (a duration of 40h is 2001-01-02 16:00)
CREATE TABLE Schedules (
    idSchedules uuid PRIMARY KEY,
    name text NOT NULL DEFAULT '',
    minWorkHours timestamp NOT NULL DEFAULT '2001-01-01 00:00',
    entryHour timestamp NOT NULL DEFAULT '2001-01-01 00:00',
    exitHour timestamp NOT NULL DEFAULT '2001-01-01 00:00',
    startEntryHour timestamp NOT NULL DEFAULT '2001-01-01 00:00',
    stopEntryHour timestamp NOT NULL DEFAULT '2001-01-01 00:00',
    startExitHour timestamp NOT NULL DEFAULT '2001-01-01 00:00',
    stopExitHour timestamp NOT NULL DEFAULT '2001-01-01 00:00',
    isento boolean NOT NULL DEFAULT false,
    idProfile uuid,
    ignoreBreakHours integer NOT NULL DEFAULT 0,
    weekSchedule boolean NOT NULL DEFAULT false,
    minWeekWorkHours timestamp NOT NULL DEFAULT '2001-01-01 00:00',
    hourToChangeDay timestamp NOT NULL DEFAULT '2001-01-01 00:00',
    startPreviousDay boolean NOT NULL DEFAULT false,
    minEmpQuant integer NOT NULL DEFAULT 0,
    maxEmpQuant integer NOT NULL DEFAULT 0,
    abbreviation text NOT NULL DEFAULT '',
    color text NOT NULL DEFAULT 'White',
    textColor text NOT NULL DEFAULT 'Black',
    isentoBreakTime timestamp NOT NULL DEFAULT '2001-01-01 00:00',
    fixed1 boolean NOT NULL DEFAULT false,
    fixedStart1 timestamp NOT NULL DEFAULT '2001-01-01 00:00',
    fixedStop1 timestamp NOT NULL DEFAULT '2001-01-01 00:00',
    fixed2 boolean NOT NULL DEFAULT false,
    fixedStart2 timestamp NOT NULL DEFAULT '2001-01-01 00:00',
    fixedStop2 timestamp NOT NULL DEFAULT '2001-01-01 00:00',
    code text NOT NULL DEFAULT '',
    notDiscountBreakIfWorkLessThan timestamp NOT NULL DEFAULT '2001-01-01 00:00',
    availableToAllDepartments boolean NOT NULL DEFAULT true,
    enabled boolean NOT NULL DEFAULT true,
    weeklyComplementaryBreak boolean NOT NULL DEFAULT false,
    weeklyRequiredBreak boolean NOT NULL DEFAULT false,
    toleranceWeekIsento timestamp NOT NULL DEFAULT '2001-01-01 00:00',
    monthIsento boolean NOT NULL DEFAULT false,
    minMonthWorkHours timestamp NOT NULL DEFAULT '2001-01-01 00:00',
    toleranceMonthIsento timestamp NOT NULL DEFAULT '2001-01-01 00:00',
    countAsNightHours boolean NOT NULL DEFAULT false
);

-- A break: the employee leaves at exitHour and comes back at entryHour; the tolerances are durations
CREATE TABLE Breaks (
    idBreaks uuid PRIMARY KEY,
    duration timestamp NOT NULL DEFAULT '2001-01-01 00:00',
    exitHour timestamp NOT NULL DEFAULT '2001-01-01 00:00',
    entryHour timestamp NOT NULL DEFAULT '2001-01-01 00:00',
    startEntryHour timestamp NOT NULL DEFAULT '2001-01-01 00:00',
    stopEntryHour timestamp NOT NULL DEFAULT '2001-01-01 00:00',
    startExitHour timestamp NOT NULL DEFAULT '2001-01-01 00:00',
    stopExitHour timestamp NOT NULL DEFAULT '2001-01-01 00:00',
    countToRemoveLunchHour boolean NOT NULL DEFAULT false,
    proccessTimeAndMovs boolean NOT NULL DEFAULT false
);

CREATE TABLE SchedulesBreaks (
    idScheduleBreak uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    idSchedule uuid NOT NULL REFERENCES Schedules (idSchedules),
    idBreak uuid NOT NULL REFERENCES Breaks (idBreaks)
);

-- The schedule of each day of a month (dayN holds the schedule id, the empty schedule when none)
CREATE TABLE MonthSchedules (
    idMonthSchedule uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    idEmployee uuid NOT NULL REFERENCES Employees (idEmployees),
    year integer NOT NULL,
    month integer NOT NULL,
    day1 uuid, day2 uuid, day3 uuid, day4 uuid, day5 uuid, day6 uuid, day7 uuid, day8 uuid, day9 uuid, day10 uuid,
    day11 uuid, day12 uuid, day13 uuid, day14 uuid, day15 uuid, day16 uuid, day17 uuid, day18 uuid, day19 uuid, day20 uuid,
    day21 uuid, day22 uuid, day23 uuid, day24 uuid, day25 uuid, day26 uuid, day27 uuid, day28 uuid, day29 uuid, day30 uuid,
    day31 uuid
);

CREATE TABLE SchedulesChanges (
    idScheduleChange uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    date timestamp NOT NULL,
    idEmployee uuid NOT NULL REFERENCES Employees (idEmployees),
    idScheduleAfter uuid NOT NULL,
    idScheduleBefore uuid NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
    day integer NOT NULL,
    month integer NOT NULL,
    year integer NOT NULL,
    comments text NOT NULL DEFAULT '',
    status integer NOT NULL DEFAULT 2
);

-- Service scales: each scale's schedule by day of the week
CREATE TABLE ScalesServicesSchedules (
    idScaleServiceSchedule uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    idScaleService uuid NOT NULL,
    idSchedule uuid NOT NULL REFERENCES Schedules (idSchedules),
    seg boolean NOT NULL DEFAULT false,
    ter boolean NOT NULL DEFAULT false,
    qua boolean NOT NULL DEFAULT false,
    qui boolean NOT NULL DEFAULT false,
    sex boolean NOT NULL DEFAULT false,
    sab boolean NOT NULL DEFAULT false,
    dom boolean NOT NULL DEFAULT false
);

CREATE TABLE EmployeesScalesServices (
    idEmployeeScaleService uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    idEmployee uuid NOT NULL REFERENCES Employees (idEmployees),
    idScaleService uuid NOT NULL,
    percentage integer NOT NULL DEFAULT 100,
    startDate timestamp NOT NULL DEFAULT '2000-01-01',
    endDate timestamp NOT NULL DEFAULT '2100-01-01'
);

CREATE TABLE SchoolSchedules (
    idSchoolSchedules uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    name text NOT NULL DEFAULT '',
    startTime time NOT NULL,
    endTime time NOT NULL
);

-- The school schedules of each day of the week: comma-separated ids of SchoolSchedules
CREATE TABLE SchoolSchedulesScales (
    idSchoolSchedulesScales uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    idEmployees uuid NOT NULL REFERENCES Employees (idEmployees),
    name text NOT NULL DEFAULT '',
    startDate timestamp NOT NULL,
    endDate timestamp NOT NULL,
    mondaySchoolSchedules text NOT NULL DEFAULT '',
    tuesdaySchoolSchedules text NOT NULL DEFAULT '',
    wednesdaySchoolSchedules text NOT NULL DEFAULT '',
    thursdaySchoolSchedules text NOT NULL DEFAULT '',
    fridaySchoolSchedules text NOT NULL DEFAULT '',
    saturdaySchoolSchedules text NOT NULL DEFAULT '',
    sundaySchoolSchedules text NOT NULL DEFAULT ''
);

-- Holidays: holidayCity is the city, or 34e64f4f-... for all cities (national)
CREATE TABLE Holidays (
    idHolidays uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    name text NOT NULL DEFAULT '',
    day integer NOT NULL,
    month integer NOT NULL,
    year integer NOT NULL DEFAULT 0,
    fixed integer NOT NULL DEFAULT 0,
    holidayCity uuid NOT NULL DEFAULT '34e64f4f-07a3-4723-a660-27a1eef32f0d',
    halfDay boolean NOT NULL DEFAULT false
);

CREATE TABLE Reasons (
    idReasons uuid PRIMARY KEY,
    name text NOT NULL DEFAULT '',
    abbreviation text NOT NULL DEFAULT '',
    discountFromExpectedHours integer NOT NULL DEFAULT 1,
    countToEffectiveHours boolean NOT NULL DEFAULT true,
    discountFromCompensatoryBreak boolean NOT NULL DEFAULT false,
    absenceTimeIsAddedToTheEffectiveHoursColumn boolean NOT NULL DEFAULT false,
    countAsDayOff boolean NOT NULL DEFAULT false,
    backColor text NOT NULL DEFAULT 'White',
    textColor text NOT NULL DEFAULT 'Blue'
);

CREATE TABLE Absences (
    idAbsences uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    idEmployees uuid NOT NULL REFERENCES Employees (idEmployees),
    startDate timestamp NOT NULL,
    endDate timestamp NOT NULL,
    numberDays integer NOT NULL DEFAULT 0,
    hours integer NOT NULL DEFAULT 0,
    minutes integer NOT NULL DEFAULT 0,
    reason uuid NOT NULL REFERENCES Reasons (idReasons),
    comments text NOT NULL DEFAULT '',
    approved boolean NOT NULL DEFAULT true,
    setBySoftware boolean NOT NULL DEFAULT false,
    justify text NOT NULL DEFAULT '',
    approvedBySuperior boolean NOT NULL DEFAULT true
);

-- One row per vacation day; numberDays below 1 is a half day
CREATE TABLE Vacations (
    idVacations uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    idEmployees uuid NOT NULL REFERENCES Employees (idEmployees),
    startDate timestamp NOT NULL,
    endDate timestamp NOT NULL,
    numberDays numeric NOT NULL DEFAULT 1,
    observations text NOT NULL DEFAULT '',
    approved boolean NOT NULL DEFAULT true
);

-- Clock movements: workCode 0..10 (or no task) is attendance, other codes are tasks
CREATE TABLE Moviments (
    idMoviments uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    idEmployee uuid NOT NULL REFERENCES Employees (idEmployees),
    date timestamp NOT NULL,
    movimentType uuid NOT NULL,
    idReason uuid,
    offline text NOT NULL DEFAULT '',
    idUser uuid,
    observations text NOT NULL DEFAULT '',
    workCode text NOT NULL DEFAULT '0',
    idTaskManagement uuid NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000'
);

-- The day's work resume (WorkResumeDto); the columns after removeBreakHour are the values SaveWorkResume computes
CREATE TABLE WorkResume (
    idWorkResume uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    idEmployee uuid NOT NULL REFERENCES Employees (idEmployees),
    idWorkInformation text NOT NULL DEFAULT '',
    idSchedule uuid,
    day integer NOT NULL,
    month integer NOT NULL,
    year integer NOT NULL,
    date timestamp NOT NULL,
    isOnAbsences boolean NOT NULL DEFAULT false,
    isOnVacancies boolean NOT NULL DEFAULT false,
    changedSchedule boolean NOT NULL DEFAULT false,
    isento boolean NOT NULL DEFAULT false,
    minWorkHours timestamp NOT NULL DEFAULT '2000-01-01',
    efectiveWorkHours timestamp NOT NULL DEFAULT '2000-01-01',
    extraHours timestamp NOT NULL DEFAULT '2000-01-01',
    comments text NOT NULL DEFAULT '',
    late boolean NOT NULL DEFAULT false,
    fault boolean NOT NULL DEFAULT false,
    lateTime timestamp NOT NULL DEFAULT '2000-01-01',
    notTratedExceptions boolean NOT NULL DEFAULT false,
    hasExceptions integer NOT NULL DEFAULT 0,
    expectedBreakHours timestamp NOT NULL DEFAULT '2000-01-01',
    breakHours timestamp NOT NULL DEFAULT '2000-01-01',
    absenceHours integer NOT NULL DEFAULT 0,
    absenceMinutes integer NOT NULL DEFAULT 0,
    removeBreakHour boolean NOT NULL DEFAULT false,
    extraHoursAproved boolean NOT NULL DEFAULT false,
    compensation text NOT NULL DEFAULT '',
    fundament text NOT NULL DEFAULT '',
    fullEfectiveWorkHours timestamp NOT NULL DEFAULT '2000-01-01',
    hoursPackage timestamp NOT NULL DEFAULT '2000-01-01',
    m1 timestamp, m2 timestamp, m3 timestamp, m4 timestamp, m5 timestamp,
    m6 timestamp, m7 timestamp, m8 timestamp, m9 timestamp, m10 timestamp,
    startOfWorkDate timestamp,
    endOfWorkDate timestamp,
    startOfWork interval,
    breakStartDate timestamp,
    breakStopDate timestamp,
    endOfWork interval,
    exitOfNextDayDate timestamp,
    dateNextDayMoviment timestamp,
    breakStart interval,
    breakStop interval,
    compensatoryBreakDate timestamp,
    hoursWorkedPeriodBeforeBreak interval,
    hoursWorkedPeriodAfterBreak interval,
    meal integer NOT NULL DEFAULT 0,
    compensatoryBreak timestamp NOT NULL DEFAULT '2000-01-01',
    compensatoryBreakSeconds integer NOT NULL DEFAULT 0,
    isPackageHoursDay integer NOT NULL DEFAULT 0,
    extraHoursToDisplay text NOT NULL DEFAULT '',
    backColor text NOT NULL DEFAULT '',
    textColor text NOT NULL DEFAULT '',
    absenceDescription text NOT NULL DEFAULT '',
    absenceDescriptionDetails text NOT NULL DEFAULT '',
    absenceDescriptionCode text NOT NULL DEFAULT '',
    absenceDescriptionOnlyName text NOT NULL DEFAULT '',
    startOfDay timestamp NOT NULL,
    endOfDay timestamp NOT NULL,
    nightWork timestamp NOT NULL DEFAULT '2000-01-01',
    extraHoursManual boolean NOT NULL DEFAULT false,
    extraHoursManualValue timestamp NOT NULL DEFAULT '2000-01-01',
    hasExtraHoursToApprove boolean NOT NULL DEFAULT false,
    hasAbsencesToApprove boolean NOT NULL DEFAULT false,
    hasVacationsToApprove boolean NOT NULL DEFAULT false,
    hasLateAndFaultToApprove boolean NOT NULL DEFAULT false,
    isHoliday boolean NOT NULL DEFAULT false,
    closed boolean NOT NULL DEFAULT false,
    driveHour boolean NOT NULL DEFAULT false
);

CREATE TABLE WorkResumeExtraHours (
    idWorkResumeExtraHours uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    idWorkResume uuid NOT NULL REFERENCES WorkResume (idWorkResume) ON DELETE CASCADE,
    extraStart timestamp NOT NULL,
    extraEnd timestamp NOT NULL,
    extraHours timestamp NOT NULL,
    extraHoursApproved boolean NOT NULL DEFAULT false
);

CREATE TABLE TypeExtraHours (
    idTypeExtraHours uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    code text NOT NULL DEFAULT '',
    description text NOT NULL DEFAULT '',
    numberHours integer NOT NULL DEFAULT 0,
    factor numeric NOT NULL DEFAULT 0,
    weekend boolean NOT NULL DEFAULT false
);

CREATE TABLE TypeExtraHoursByCountry (
    idTypeExtraHoursByCountry uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    idTypeExtraHours uuid NOT NULL REFERENCES TypeExtraHours (idTypeExtraHours),
    idCountry uuid NOT NULL,
    code text NOT NULL DEFAULT '',
    description text NOT NULL DEFAULT '',
    numberHours integer NOT NULL DEFAULT 0,
    factor numeric NOT NULL DEFAULT 0
);

CREATE TABLE EmployeesTypeExtraHours (
    idEmployeesTypeExtraHours uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    idTypeExtraHours uuid NOT NULL REFERENCES TypeExtraHours (idTypeExtraHours),
    idEmployees uuid NOT NULL REFERENCES Employees (idEmployees),
    code text NOT NULL DEFAULT '',
    description text NOT NULL DEFAULT '',
    numberHours integer NOT NULL DEFAULT 0,
    factor numeric NOT NULL DEFAULT 0
);

CREATE TABLE ExtraHours (
    idExtraHour uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    date timestamp NOT NULL,
    dateOfProccess timestamp NOT NULL DEFAULT now(),
    quantity numeric NOT NULL DEFAULT 0,
    idTypeExtraHour uuid,
    idEmployee uuid NOT NULL REFERENCES Employees (idEmployees),
    idTypeExtraHourByCountry uuid
);

-- The employee's cost centres (EmployeeCostCenterDto): the day's time is split over them in EmployeesCostCenterAllocation
CREATE TABLE EmployeesCostCenter (
    id uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    idCostCenter uuid NOT NULL,
    idEmployees uuid NOT NULL REFERENCES Employees (idEmployees)
);

CREATE TABLE EmployeesCostCenterAllocation (
    id uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    idCostCenter uuid NOT NULL,
    idEmployees uuid NOT NULL REFERENCES Employees (idEmployees),
    percentage integer NOT NULL DEFAULT 100,
    startDate timestamp NOT NULL,
    endDate timestamp NOT NULL,
    manualChange boolean NOT NULL DEFAULT false,
    approved boolean NOT NULL DEFAULT false
);

CREATE TABLE Exceptions (
    idException uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    date timestamp NOT NULL,
    idEmployee uuid NOT NULL REFERENCES Employees (idEmployees),
    idMoviment uuid,
    exceptionType uuid,
    comments text NOT NULL DEFAULT '',
    day integer NOT NULL,
    month integer NOT NULL,
    year integer NOT NULL,
    priority integer NOT NULL DEFAULT 0,
    trated boolean NOT NULL DEFAULT false,
    ignored boolean NOT NULL DEFAULT false
);

-- The hours package (bank of hours): the balance of each day/week/month, and of each month
CREATE TABLE HoursPackageResume (
    idHoursPackageResume uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    idEmployee uuid NOT NULL REFERENCES Employees (idEmployees),
    date timestamp NOT NULL,
    idTypeHourPackageReal uuid,
    total integer NOT NULL DEFAULT 0,
    day integer NOT NULL,
    month integer NOT NULL,
    year integer NOT NULL,
    approved boolean NOT NULL DEFAULT false,
    locked boolean NOT NULL DEFAULT false,
    justificationByEmployee boolean NOT NULL DEFAULT true,
    notesByEmployee text NOT NULL DEFAULT '',
    manual boolean NOT NULL DEFAULT false,
    totalManual integer NOT NULL DEFAULT 0
);

CREATE TABLE HoursPackage (
    idHoursPackage uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    idEmployee uuid NOT NULL REFERENCES Employees (idEmployees),
    date timestamp NOT NULL,
    month integer NOT NULL,
    year integer NOT NULL,
    balance integer NOT NULL DEFAULT 0
);

CREATE TABLE HoursPackageManualAdjustments (
    idHoursPackageManualAdjustment uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    idEmployee uuid NOT NULL REFERENCES Employees (idEmployees),
    balance integer NOT NULL DEFAULT 0,
    month integer NOT NULL,
    year integer NOT NULL
);

-- Reference rows the code relies on
INSERT INTO Users (idUsers, name, username) VALUES ('4a4ba34f-3395-4544-843c-db227dd9c1fb', 'Backoffice', 'backoffice');

INSERT INTO Parameters (idParameters) VALUES ('00000000-0000-0000-0000-000000000001');

INSERT INTO Schedules (idSchedules, name) VALUES ('0c4ee874-5dfc-4f9d-8b8f-be71e65fb8af', 'Sem horário');

INSERT INTO Reasons (idReasons, name, abbreviation, discountFromExpectedHours, countToEffectiveHours, backColor, textColor) VALUES
    ('64696ecc-4ffd-4e76-b646-67b947444cbb', 'Falta', 'F', 1, false, 'LightPink', 'Red'),
    ('64696ecc-4ffd-4e76-b646-67b947444cbc', 'Falta de presença no período fixo', 'FPF', 1, false, 'LightPink', 'Red'),
    ('64696ecc-4ffd-4e76-b646-67b947444cbe', 'Saída antecipada da pausa', 'SAP', 1, false, 'LightPink', 'Red'),
    ('ecc9338f-64ed-4ce0-84df-4be195cd4757', 'Ausência que não conta como tempo efetivo', 'ANE', 1, true, 'White', 'Blue'),
    ('de0032ab-357b-42e9-9188-d61592dbe2c5', 'Ausência que não justifica atraso', 'ANA', 1, true, 'White', 'Blue');
