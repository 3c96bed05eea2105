create table adminlog(name varchar(50), npwd varchar(50));
insert into adminlog(name, npwd) values('admin', 'admin');
create table article(id integer primary key autoincrement, title varchar(255), leibie varchar(50), neirong text, ms varchar(255), gjz varchar(255), sj datetime default (datetime('now', 'localtime')));
create table flls(id integer primary key autoincrement, title varchar(255), leibie varchar(50), neirong text, ms varchar(255), gjz varchar(255), sj datetime default (datetime('now', 'localtime')));
create table dxx(id integer primary key autoincrement, title varchar(255), neirong text, gjz varchar(255), ms varchar(255), tid varchar(50));
