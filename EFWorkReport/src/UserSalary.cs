/*
 * Holds one salary rate with an optional validity window and a default flag, and orders such rates
 * for sorting. UserSalary cannot be changed after construction. UserSalaryComparer ranks rates by
 * which dates are set, then by end date, then by the default flag, so open-ended and default rates
 * fall toward the end of a sorted list.
 */
using System;
using System.Collections.Generic;
using System.Runtime;

namespace EFWorkReport
{
    class UserSalary
    {
        private DateTime? _validFrom;
        private DateTime? _validTo;
        private Boolean _defaultSalary;
        private Double _salary;

        public UserSalary()
        {
            // The parameterless rate starts from DateTime.MinValue rather than null, so the
            // comparer treats it as dated and ranks it after any rate with no start date.
            _validFrom = DateTime.MinValue;
            _validTo = null;
            _defaultSalary = true;
            _salary = 0;
        }

        public UserSalary(DateTime? validFrom, DateTime? validTo, Boolean defaultSalary, Double salary)
        {
            _validFrom = validFrom;
            _validTo = validTo;
            _defaultSalary = defaultSalary;
            _salary = salary;
        }

        public DateTime? ValidFrom
        {
            get { return _validFrom; }
        }

        public DateTime? ValidTo
        {
            get { return _validTo; }
        }

        public Boolean DefaultSalary
        {
            get { return _defaultSalary; }
        }

        public Double Salary
        {
            get { return _salary; }
        }
    }


    class UserSalaryComparer : IComparer<UserSalary>
    {
        /// <summary>
        /// One shared, stateless instance serves every sort.
        /// </summary>
        private static readonly UserSalaryComparer instance = new UserSalaryComparer();

        public static UserSalaryComparer Instance
        {
            get { return instance; }
        }

        public int Compare(UserSalary x, UserSalary y)
        {
            if (x == null || y == null)
            {
                throw new ArgumentNullException();
            }

            // When both rates have no dates at all, the default one sorts after the other. If both
            // or neither are default, they rank equal.
            if (x.ValidFrom == null && y.ValidFrom == null && x.ValidTo == null && y.ValidTo == null)
            {
                if (x.DefaultSalary == y.DefaultSalary)
                    return 0;
                if (y.DefaultSalary)
                    return -1;
                return 1;
            }
            // ValidFrom counts only by whether it is set; its value is never compared.
            if (x.ValidFrom != null && y.ValidFrom == null)
                return 1;
            if (x.ValidFrom == null && y.ValidFrom != null)
                return -1;
            // A rate with no ValidTo sorts after one that ends: x with an end date against y
            // without one gives -1.
            if (x.ValidTo == null && y.ValidTo != null)
                return 1;
            if (x.ValidTo != null && y.ValidTo == null)
                return -1;
            if (x.ValidTo > y.ValidTo)
                return 1;
            if (x.ValidTo < y.ValidTo)
                return -1;
            // Among equal end dates, the default rate sorts last.
            if (x.DefaultSalary && !y.DefaultSalary)
                return 1;
            if (y.DefaultSalary && !x.DefaultSalary)
                return -1;
            // Rates that tie on every compared field rank equal.
            return 0;


        }
    }
}
