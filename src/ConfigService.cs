/*
 * Writes configuration records to SQL Server through three stored procedures: delete by code,
 * modify and add. Each method takes the shared connection from MainForm.con, opens it only if it
 * is closed, runs the procedure with ExecuteNonQuery and closes the connection afterwards. A call
 * returns true only when the procedure reports more than zero affected rows. Zero rows, an
 * exception during execution, or the -1 that ExecuteNonQuery returns under SET NOCOUNT ON all give
 * false.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;

namespace M_P_SYSCONFIG
{
    public class ConfigService
    {
        /// <summary>
        /// Overwritten with MainForm.con at the start of every method, so after any call it refers
        /// to the form's shared connection, not one owned by this service.
        /// </summary>
        public SqlConnection con;
        public ConfigService()
        {
        }
        //根据configCode删除记录
        public bool DeleteByconfigCode(string configCode)
        {
            con = MainForm.con;

            SqlCommand cmd = new SqlCommand("proc_DeleteConfig", con);
            SqlParameter codeParam = new SqlParameter("configCode", configCode);
            codeParam.Direction = ParameterDirection.Input;
            cmd.Parameters.Add(codeParam);
            cmd.CommandType = CommandType.StoredProcedure;

            // Open runs outside the try block, so a failure to open the connection propagates to
            // the caller rather than returning false.
            if (con.State == ConnectionState.Closed) con.Open();

            bool flag = false;
            try
            {
                // True only when the procedure deletes at least one row. A code that matches
                // nothing returns false with the connection closed.
                if (cmd.ExecuteNonQuery() > 0)
                {
                    flag = true;
                    con.Close();
                    return flag;
                }
                con.Close();
            }
            catch
            {
                // Any execution error is discarded here, so the caller sees only false and cannot
                // tell a database error from a missing record.
                con.Close();

            }
            return flag;
        }
        public bool Modify(Config config)
        {
            con = MainForm.con;
            SqlParameter codeParam = new SqlParameter("configCode", config.ConfigCode);
            codeParam.Direction = ParameterDirection.Input;

            SqlParameter nameParam = new SqlParameter("configName", config.ConfigName);
            nameParam.Direction = ParameterDirection.Input;

            SqlParameter valuesParam = new SqlParameter("configValues", config.ConfigValues);
            valuesParam.Direction = ParameterDirection.Input;

            SqlParameter[] parameters = new SqlParameter[]
            {
                codeParam,
                nameParam,
                valuesParam
            };

            SqlCommand cmd = new SqlCommand("proc_ModifyConfig", con);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddRange(parameters);

            if (con.State == ConnectionState.Closed) con.Open();

            bool flag = false;

            try
            {
                // Success needs at least one updated row; an unknown code gives false.
                if (cmd.ExecuteNonQuery() > 0)
                {
                    con.Close();
                    flag = true;
                }
                else
                {
                    con.Close();

                    return false;
                }
            }
            catch 
            {
                con.Close();
            }
            return flag;
        }

        /// <summary>
        /// Inserts a new record through proc_Save and reports success with the same row-count rule
        /// as the other two methods.
        /// </summary>
        public bool AddConfig(Config config)
        {
            con = MainForm.con;
            SqlParameter codeParam = new SqlParameter("configCode", config.ConfigCode);
            codeParam.Direction = ParameterDirection.Input;

            SqlParameter nameParam = new SqlParameter("configName", config.ConfigName);
            nameParam.Direction = ParameterDirection.Input;

            SqlParameter valuesParam = new SqlParameter("configValues", config.ConfigValues);
            valuesParam.Direction = ParameterDirection.Input;


          
            SqlParameter[] parameters = new SqlParameter[]
            {
                codeParam,
                nameParam,
                valuesParam
               
            };

            // If the procedure raises an error, for example on a code that already exists, control
            // reaches the catch and the method returns false.
            SqlCommand cmd = new SqlCommand("proc_Save", con);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddRange(parameters);

            if (con.State == ConnectionState.Closed) con.Open();

            bool flag = false;

            try
            {
                if (cmd.ExecuteNonQuery() > 0)
                {
                    con.Close();
                    flag = true;
                }
                else
                {
                    con.Close();

                    return false;
                }
            }
            catch 
            {
                con.Close();
            }
            return flag;
        }
    }

}
