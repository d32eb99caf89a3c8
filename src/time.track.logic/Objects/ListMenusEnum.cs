namespace time.track.logic
{

    /// <summary>
    /// Enumerator that will have all the menus to include on the constructor of menu showed in the program
    /// </summary>
    public enum ListMenus
    {
        /// <summary>
        /// Menu Início
        /// </summary>
        Home,

        /// <summary>
        /// Botão Monitor
        /// </summary>
        Monitor,

        /// <summary>
        /// Botão Estatistica
        /// </summary>
        Statistics,

        /// <summary>
        /// Botão Movimentos Dashboard
        /// </summary>
        MovimentsDashboard,

        /// <summary>
        /// Botão ficheiro Funcionários
        /// </summary>
        Employees,

        /// <summary>
        /// Botão Inserir
        /// </summary>
        EmployeesCreate,

        /// <summary>
        /// Botão Alterar
        /// </summary>
        EmployeesUpdate,

        /// <summary>
        /// Botão Aprovações
        /// </summary>
        EmployeesApprovals,

        /// <summary>
        /// Botão Dados Alterados
        /// </summary>
        HistoricDataChanged,

        /// <summary>
        /// Botão Ausências
        /// </summary>
        EmployeesAbsences,

        /// <summary>
        /// Botão Aprovações
        /// </summary>
        EmployeesAbsencesApprovals,

        /// <summary>
        /// Botão Ficheiro Férias
        /// </summary>
        EmployeesVacations,

        /// <summary>
        /// Botão Aprovações
        /// </summary>
        EmployeesVacationsApprovals,

        /// <summary>
        /// Botão Férias não Permitidas
        /// </summary>
        EmployeesVacationsNotAllowed,

        /// <summary>
        /// Botão Marcações
        /// </summary>
        MarksEmployees,

        /// <summary>
        /// Botão Calendario de Empregado
        /// </summary>
        EmployeesSchedule,

        /// <summary>
        /// Botão Movimentos
        /// </summary>
        EmployeeMoviments,

        /// <summary>
        /// Botão Aprovações
        /// </summary>
        MovementsApprovals,

        /// <summary>
        /// Botão Resumo de Trabalho
        /// </summary>
        EmployeesWorkResume,

        /// <summary>
        /// Botão Consulta Horas Extras
        /// </summary>
        EmployeesWorkResumeExtraHours,
        /// <summary>
        /// Members have no explicit values, so each one's number is its position counting from Home
        /// = 0. For example, Monitor = 1, Statistics = 2 and EmployeeSuperior = 20. Inserting,
        /// removing or reordering a member anywhere above shifts the number of every member after
        /// it.
        /// </summary>
        EmployeeSuperior,

        /// <summary>
        /// Botão Empregados (a partir de Empregados)
        /// </summary>
        ReportAllEmployee,

        /// <summary>
        /// Botão Empregado (a partir de Empregados)
        /// </summary>
        ReportOneEmployee,

        /// <summary>
        /// Botão Aniversários (a partir de Empregados)
        /// </summary>
        ReportBirthdays,

        /// <summary>
        /// Botão Validade de Contratos (a partir de Empregados)
        /// </summary>
        ValidityOfContracts,

        /// <summary>
        /// Botão Carreira e Função (a partir de Empregados)
        /// </summary>
        ReportCareerFunction,

        /// <summary>
        /// Botão Formação (a partir de Empregados)
        /// </summary>
        ReportTraining,

        /// <summary>
        /// Botão Salário (a partir de Empregados)
        /// </summary>
        ReportSalary,

        /// <summary>
        /// Botão Registo de Empregados (a partir de Empregados)
        /// </summary>
        ReportEmpRegister,

        /// <summary>
        /// Botão Pacote Horas
        /// </summary>
        PackageHours,

        /// <summary>
        /// Botão Pacote Horas Disponiveis
        /// </summary>
        PackageHoursAvailable,

        /// <summary>
        /// Botão Aprovações
        /// </summary>
        PackageHoursApprovals,

        /// <summary>
        /// Botão Pacote Horas Manuais
        /// </summary>
        PackageHoursManuals,

        /// <summary>
        /// Botão Resumo do Dia
        /// </summary>
        PackageHoursReportDayResume,

        /// <summary>
        /// Botão Totais Periodo
        /// </summary>
        PackageHoursReportTotalsPeriod,

        /// <summary>
        /// Botão Detalhe Periodo
        /// </summary>
        PackageHoursReportDetailsPeriod,

        /// <summary>
        /// Botão Ficheiro Horários
        /// </summary>
        Schedules,

        /// <summary>
        /// Botão Inserir
        /// </summary>
        SchedulesCreate,

        /// <summary>
        /// Botão Alterar
        /// </summary>
        SchedulesUpdate,

        /// <summary>
        /// Botão Apagar
        /// </summary>
        SchedulesDelete,

        /// <summary>
        /// Botão Consulta de Horário (a partir de Horários)
        /// </summary>
        ConsultSchedule,

        /// <summary>
        /// Botão Perfis de Horários
        /// </summary>
        Profiles,

        /// <summary>
        /// Botão Consultar Perfil de Horário
        /// </summary>
        ProfilesConsult,

        /// <summary>
        /// Botão Plano de Trabalho Sequencial
        /// </summary>
        SequencialWorkPlane,

        /// <summary>
        /// Botão Aplicar Plano de Trabalho Sequencial
        /// </summary>
        ApplySequentialWorkPlane,

        /// <summary>
        /// Botão Escalas de Serviço
        /// </summary>
        ServiceScales,

        /// <summary>
        /// Botão Inserir
        /// </summary>
        ServiceScalesCreate,

        /// <summary>
        /// Botão Alterar
        /// </summary>
        ServiceScalesUpdate,

        /// <summary>
        /// Botão Consultar escala colaborador
        /// </summary>
        ConsultScales,

        /// <summary>
        /// Botão Serviços
        /// </summary>
        Services,

        /// <summary>
        /// Botão Horários Escolares
        /// </summary>
        SchoolSchedules,

        /// <summary>
        /// Botão Inserir
        /// </summary>
        SchoolSchedulesCreate,

        /// <summary>
        /// Botão Alterar
        /// </summary>
        SchoolSchedulesUpdate,

        /// <summary>
        /// Botão Escalas (a partir de Horários Escolares)
        /// </summary>
        SchoolSchedulesScales,

        /// <summary>
        /// Botão Relatório Horários Escolares
        /// </summary>
        SchoolSchedulesReport,

        /// <summary>
        /// Botão Excepções
        /// </summary>
        Exceptions,

        /// <summary>
        /// Botão Tratamento Excepções
        /// </summary>
        ExceptionsTreatment,

        /// <summary>
        /// Botão Troca de Horários
        /// </summary>
        ChangeSchedules,

        /// <summary>
        /// Botão Troca Horários período
        /// </summary>
        ChangeSchedulesPeriod,

        /// <summary>
        /// Botão Feriados
        /// </summary>
        Holidays,

        /// <summary>
        /// Botão Escalas (a partir de Relatórios)
        /// </summary>
        ReportScales,

        /// <summary>
        /// Botão Trocas (a partir de Relatórios)
        /// </summary>
        ReportChanges,

        /// <summary>
        /// Botão Horários Semanais (a partir de Relatórios)
        /// </summary>
        ReportWeekSchedule,

        /// <summary>
        /// Botão Horários Mensais (a partir de Relatórios)
        /// </summary>
        ReportMonthSchedule,

        /// <summary>
        /// Botão Horários Anual (a partir de Relatórios)
        /// </summary>
        ReportYearSchedule,

        /// <summary>
        /// Botão Ficheiro Dispositivos
        /// </summary>
        Devices,

        /// <summary>
        /// Botão Definição
        /// </summary>
        AddDevices,

        /// <summary>
        /// This takes the value one past AddDevices. Inserting a member between the two renumbers
        /// SearchAndEditDevices and everything declared after it.
        /// </summary>
        SearchAndEditDevices,

        /// <summary>
        /// Botão Empregados
        /// </summary>
        DevicesEmployees,

        /// <summary>
        /// Botão Movimentos
        /// </summary>
        DevicesMovements,

        /// <summary>
        /// Botão Ficheiro Alertas
        /// </summary>
        Alerts,

        /// <summary>
        /// Botão Inserir
        /// </summary>
        AlertsCreate,

        /// <summary>
        /// Botão Alterar
        /// </summary>
        AlertsUpdate,

        /// <summary>
        /// Botão Apagar
        /// </summary>
        AlertsDelete,

        /// <summary>
        /// Botão Ficheiro Construção
        /// </summary>
        Constructions,

        /// <summary>
        /// Botão Inserir
        /// </summary>
        ConstructionsCreate,

        /// <summary>
        /// Botão Alterar
        /// </summary>
        ConstructionsUpdate,

        /// <summary>
        /// Botão Apagar
        /// </summary>
        ConstructionsDelete,

        /// <summary>
        /// Botão Dispositivos
        /// </summary>
        ConstructionsDevices,

        /// <summary>
        /// Botão Relatórios (a partir de construção)
        /// </summary>
        ReportConstructionsCostCenter,

        /// <summary>
        /// Botão Relatórios (a partir de construção)
        /// </summary>
        ReportConstructionsEmployees,

        /// <summary>
        /// Botão Ficheiro Buzzer
        /// </summary>
        Buzzer,

        /// <summary>
        /// Botão Inserir
        /// </summary>
        BuzzerCreate,

        /// <summary>
        /// Botão Alterar
        /// </summary>
        BuzzerUpdate,

        /// <summary>
        /// Botão Apagar
        /// </summary>
        BuzzerDelete,

        /// <summary>
        /// Botão Ficheiro Serviço
        /// </summary>
        Service,

        /// <summary>
        /// Botão Inserir
        /// </summary>
        ServiceCreate,

        /// <summary>
        /// Botão Alterar
        /// </summary>
        ServiceUpdate,

        /// <summary>
        /// Botão Apagar
        /// </summary>
        ServiceDelete,

        /// <summary>
        /// Botão Gestão tarefas Monitor/Produção
        /// </summary>
        TaskManagementProduction,

        /// <summary>
        /// Botão Gestão tarefas Monitor/Dashboard
        /// </summary>
        TaskManagementDashboard,

        /// <summary>
        /// Botão Gestão tarefas
        /// </summary>
        TaskManagement,

        /// <summary>
        /// Botão Gestão tarefas/Inserir
        /// </summary>
        TaskManagementCreate,

        /// <summary>
        /// Botão Gestão tarefas/Alterar
        /// </summary>
        TaskManagementUpdate,

        /// <summary>
        /// Botão Gestão tarefas/Apagar
        /// </summary>
        TaskManagementDelete,

        /// <summary>
        /// Botão Gestão tarefas/Máquinas
        /// </summary>
        TaskManagementMachines,
        /// <summary>
        /// Create, Update and Delete take the next three consecutive values after
        /// TaskManagementMachines. A new member in this group moves TaskManagementProfile and every
        /// later value up by one.
        /// </summary>
        TaskManagementMachinesCreate,
        TaskManagementMachinesUpdate,
        TaskManagementMachinesDelete,

        /// <summary>
        /// Botão Gestão tarefas/Perfis
        /// </summary>
        TaskManagementProfile,

        /// <summary>
        /// Botão Gestão tarefas/Dispositivos
        /// </summary>
        TaskManagementDevices,

        /// <summary>
        /// Botão Gestão tarefas/Excepções
        /// </summary>
        TaskManagementExceptions,

        /// <summary>
        /// Botão Gestão tarefas/Unidade
        /// </summary>
        TaskManagementUnit,

        /// <summary>
        /// Botão Gestão tarefas/Marcações
        /// </summary>
        TaskManagementScheduling,

        /// <summary>
        /// Botão Gestão tarefas/Movimentos
        /// </summary>
        TaskManagementMovements,

        /// <summary>
        /// Botão Gestão tarefas/Relatório/Empregados
        /// </summary>
        TaskManagementReportEmployees,

        /// <summary>
        /// Botão Gestão tarefas/Relatório/Tarefas
        /// </summary>
        TaskManagementReportTask,

        /// <summary>
        /// Botão Gestão tarefas/Relatório/Código/Tarefa
        /// </summary>
        TaskManagementReportCode,

        /// <summary>
        /// Botão Gestão tarefas/Relatório/Detalhe Tarefa
        /// </summary>
        TaskManagementReportTaskDetails,

        /// <summary>
        /// Botão Gestão tarefas/Relatório/Todas as Tarefas/Produção
        /// </summary>
        TaskManagementReportProduction,

        /// <summary>
        /// Botão Gestão tarefas/Relatório/Pacote de Horas
        /// </summary>
        TaskManagementReportPackageHours,

        /// <summary>
        /// Botão Gestão tarefas/Relatório/Resumo
        /// </summary>
        TaskManagementReportResume,

        /// <summary>
        /// Botão Folha Ordenado
        /// </summary>
        OrdainedSheet,

        /// <summary>
        /// Botão Vencimento Ilíquido
        /// </summary>
        Payroll,

        /// <summary>
        /// Botão Declaração Segurança
        /// </summary>
        SocialSecurity,

        /// <summary>
        /// Botão Declaração IRS
        /// </summary>
        IRS,
        /// <summary>
        /// These report members follow IRS in consecutive order up to ReportSystemAudit.
        /// Parameters' value depends on how many there are, so adding or dropping one here changes
        /// it and everything after.
        /// </summary>
        ReportWorkDays,
        ReportWorkHours,
        ReportMonthResume,
        ReportMealAllowance,
        ReportExtraHours,
        ReportExtraHoursTyped,
        ReportNightShift,
        ReportExtraHoursSpecial,
        ReportExtraHoursDetails,
        ReportBalances,
        ReportTotalDetails,
        ReportVacations,
        ReportEmployeeFaults,
        ReportAbsencesTypes,
        ReportAllAbsences,
        ReportAbsenteeism,
        ReportAllMovs,
        ReportAccessMoviment,
        ReportWorkResume,
        ReportEfectiveWork,
        ReportSimple,
        ReportWeekWork,
        ReportAbsencesExceptions,
        ReportMovimentsFromDevice,
        ReportAccumulatedPerWeek,
        ReportSystemAudit,

        /// <summary>
        /// Botão Parâmetros
        /// </summary>
        Parameters,
        /// <summary>
        /// Both take the values right after Parameters. Putting a new configuration member here
        /// renumbers ImportExport and all the members that follow it.
        /// </summary>
        PackageHoursConfigurations,
        VacationsConfigurations,

        /// <summary>
        /// Botão Importar / Exportar
        /// </summary>
        ImportExport,

        /// <summary>
        /// Botão Ficheiro Utilizadores
        /// </summary>
        Users,

        /// <summary>
        /// Botão Ficheiro Perfil
        /// </summary>
        Roles,

        /// <summary>
        /// Botão Ficheiro Nacionalidade
        /// </summary>
        Nationalities,

        /// <summary>
        /// Botão Ficheiro Localidades
        /// </summary>
        Cities,

        /// <summary>
        /// Botão Ficheiro Pais
        /// </summary>
        Countries,

        /// <summary>
        /// Botão Ficheiro Departamentos
        /// </summary>
        Departments,

        /// <summary>
        /// Botão Ficheiro Centro de custo
        /// </summary>
        CostCenter,

        /// <summary>
        /// Botão Ficheiro Habilitações Académicas
        /// </summary>
        AcademicDegree,

        /// <summary>
        /// Botão Ficheiro Provas Aptidão
        /// </summary>
        AptitudeExams,

        /// <summary>
        /// Botão Ficheiro Contratos
        /// </summary>
        Contracts,

        /// <summary>
        /// Botão Ficheiro Competências
        /// </summary>
        Skills,

        /// <summary>
        /// Botão Ficheiro Função
        /// </summary>
        CareerFunctions,

        /// <summary>
        /// Botão Ficheiro Necessidade Operacional
        /// </summary>
        OperationalRequirements,

        /// <summary>
        /// Botão Ficheiro Quadro de Pessoal
        /// </summary>
        Contingents,

        /// <summary>
        /// Botão Ficheiro Tipos Pausas
        /// </summary>
        BreaksTypes,

        /// <summary>
        /// Botão Ficheiro Tipo Ausências
        /// </summary>
        TypesAbsences,
        /// <summary>
        /// These follow TypesAbsences in sequence. TypeExtraHours' value is fixed by their count,
        /// so it moves if this group grows or shrinks.
        /// </summary>
        TypesAbsencesCreate,
        TypesAbsencesUpdate,
        TypesAbsencesSend,

        /// <summary>
        /// Botão Ficheiro Tipo Horas Extras
        /// </summary>
        TypeExtraHours,


        /// <summary>
        /// Botão Relatórios
        /// </summary>
        Reports,
        /// <summary>
        /// This takes the value right after Reports. Any member added between them shifts the value
        /// of ReportDeviceCommunications and everything below.
        /// </summary>
        AccumulatedPerDevice,

        /// <summary>
        /// Botão Relatórios - Comunicações de Dispositivos
        /// </summary>
        ReportDeviceCommunications,

        /// <summary>
        /// Botão Temperaturas
        /// </summary>
        TemperatureDashboard,

        /// <summary>
        /// Botão Temperaturas
        /// </summary>
        TemperatureReport,
        /// <summary>
        /// Each of these members is one higher than the one before it, starting one past
        /// TemperatureReport. Reordering them swaps their numbers even though the names stay the
        /// same.
        /// </summary>
        EmployeesTreatment,
        EmployeesDataAssignment,
        ReportAccumulatedPerZone,
        ReportEmployeeDayResumeWithoutSchedule,
        EmployeesOlderVacationsApprovals,
        ReportVacationsOverall,
        ReportMovimentsDescription,
        MovimentsReasons,
        ShowEmployeeWorkResumeExtraHoursDetails,
        ReportSchedulesMonthWithTotals,
        ReportEmployeeDayResumeFilterByDevices,

        /// <summary>
        /// Botão Porto Patrulha
        /// </summary>
        PatrolPoints,

        /// <summary>
        /// Botão Ponto Patrulha/Eventos
        /// </summary>
        PatrolEvents,

        /// <summary>
        /// Botão Porto Patrulha/Roteiro
        /// </summary>
        PatrolRoute,

        /// <summary>
        /// Botão Porto Patrulha/Roteiro/Inserir
        /// </summary>
        PatrolRouteCreate,

        /// <summary>
        /// Botão Porto Patrulha/Roteiro/Alterar
        /// </summary>
        PatrolRouteUpdate,

        /// <summary>
        /// Botão Porto Patrulha/Roteiro/Apagar
        /// </summary>
        PatrolRouteDelete,

        /// <summary>
        /// Botão Porto Patrulha/Envio para Dispositivos
        /// </summary>
        PatrolSendToDevices,

        /// <summary>
        /// Botão Porto Patrulha/Movimentos
        /// </summary>
        PatrolMovements,

        /// <summary>
        /// Botão Porto Patrulha/Relatórios
        /// </summary>
        PatrolReportMovements,
        /// <summary>
        /// This sits between PatrolReportMovements and Sectors. Removing it would lower Sectors and
        /// every later value by one.
        /// </summary>
        ReportAccumulatedPackageHours,        

        /// <summary>
        /// Botão Ficheiro Sectores
        /// </summary>
        Sectors,

        /// <summary>
        /// Botão Inserir
        /// </summary>
        SectorsCreate,

        /// <summary>
        /// Botão Alterar
        /// </summary>
        SectorsUpdate,

        /// <summary>
        /// Botão Apagar
        /// </summary>
        SectorsDelete,

        /// <summary>
        /// Botão Relatórios/Sector/Tarefas
        /// </summary>
        ReportTaskSector,

        /// <summary>
        /// Botão Relatórios/Sector/Empregados
        /// </summary>
        ReportEmployeesSector,

        /// <summary>
        /// Botão Relatórios/Sector/Máquinas
        /// </summary>
        ReportMachinesSector,

        /// <summary>
        /// Botão Relatórios/Sector/Tempo
        /// </summary>
        ReportSectorTime,
        /// <summary>
        /// Both follow ReportSectorTime directly. AddMovementUsb's number depends on them staying
        /// here.
        /// </summary>
        ReportEmployeesByDevice,
        PackageHoursToJustificationByEmployee,

        /// <summary>
        /// Adicionar movimentos através de USB
        /// </summary>
        AddMovementUsb,

        /// <summary>
        /// Prova de Vida Monitor/Dashboard
        /// </summary>
        ProofOfLifeDashboard,

        /// <summary>
        /// Through ReportSGACustomExcel these members run consecutively after ProofOfLifeDashboard.
        /// A value stored or sent as a number keeps its meaning only while this order holds.
        /// </summary>
        ProofOfLifeReportStatistics,
        ProofOfLifeReport,
        ProofOfLifeReportEmployees,
        ReportEmpRegisterProofOfLife,
        Timesheet,
        ReportTaskEmployee,
        TotalsPerEmployee,
        ReportMonthlyTimeSheet,
        EmployeesCostCenterAllocation,
        /// <summary>
        /// This is the last and highest member. Add new menus after it so that no existing value
        /// changes. Casting an integer above this value to ListMenus raises no error and yields an
        /// unnamed value. Enum.IsDefined tells the two cases apart. Renaming any member changes
        /// what ToString returns and what Enum.Parse accepts.
        /// </summary>
        ReportSGACustomExcel,
    }
}
