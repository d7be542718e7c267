CREATE TABLE style (styleid TEXT PRIMARY KEY, style_name TEXT, j_price NUMERIC);
CREATE TABLE color (colorid TEXT PRIMARY KEY, colorname TEXT);
CREATE TABLE depot (depotid TEXT PRIMARY KEY, depot_name TEXT);
CREATE TABLE indepot (billid TEXT, billdate DATE, styleid TEXT, colorid TEXT, sizeid TEXT, nums INTEGER);
CREATE TABLE outdepot (billid TEXT, billdate DATE, out_depotid TEXT, in_depotid TEXT, styleid TEXT, nums INTEGER, s_price NUMERIC);
