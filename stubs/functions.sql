-- Stand-in for the Oracle server: the two functions of Oracle's that MariaDB lacks, as plain
-- stored functions. to_date takes Oracle's format elements YYYY, MM, DD, HH24, MI and SS;
-- like Oracle's, it takes '/' where the format has '-'; to_number a number written as text.
set sql_mode = '';
drop function if exists to_date;
create function to_date(txt varchar(64), fmt varchar(64)) returns datetime deterministic
  return str_to_date(replace(txt, '/', '-'), replace(replace(replace(replace(replace(replace(replace(upper(fmt), '/', '-'),
    'YYYY', '%Y'), 'MM', '%m'), 'DD', '%d'), 'HH24', '%H'), 'MI', '%i'), 'SS', '%s'));
drop function if exists to_number;
create function to_number(txt varchar(64)) returns decimal(38,10) deterministic
  return cast(txt as decimal(38,10));
