/*
 * Two enums with explicit integer values: TreeChildType gives the kind of a TreeDto node, and
 * TreeType lists tree variants. Each integer stays fixed even if members are reordered.
 */
namespace time.track.utils.Enums
{
  public enum TreeChildType
  {
    All = 0,

    Department = 1,

    Employee = 2,

    CostCenter = 3,

    Task = 4,

    Sector = 5,

    CanteenPlateType = 6,

    CanteenPlate = 7,
  }
  
  public enum TreeType
  {
    Departments = 0,

    DepartmentsEmployees = 1,

    CostCenters = 2,
    
    CostCentersTasks = 3,

    WarningsEmployees = 4,

    SectorsMovements = 5,

    CanteenPlatesType = 6,

    CanteenPlates = 7,

    SectorsAddMovements = 8,

    DepartmentsEmployeesAll = 9,

    DepartmentsEmployeesOfTheDepartment = 10,
  }
}
