create table authors (au_id varchar(11), au_lname varchar(40), au_fname varchar(20), phone char(12));
insert into authors values ('101-01-0001', 'Ames', 'Ada', '555 010-0101'), ('202-02-0002', 'Birch', 'Ben', '555 010-0202');
create table jobs (job_id int, job_desc varchar(50), min_lvl int, max_lvl int);
insert into jobs values (1, 'Clerk', 10, 50), (2, 'Editor', 60, 120);
create type LDim external name SqlClr.[Dimensions.LDim];
create table dbo.tiles (id int, length LDim);
insert into dbo.tiles values (1, '12 in'), (2, '2.5 ft'), (3, '30 cm');
