create table adminlog(name varchar(50), npwd varchar(100));
insert into adminlog(name, npwd) values('admin', 'ZPmKpiF+UTn+ZG0+HVfJYw==:JuVpE8rpBApfPR/LUOQZ7vE8kIGZHuO0JzFOH2tIvr0='); -- admin / admin, salted PBKDF2 (DataAccess.jiami)
create table article(id integer primary key autoincrement, title varchar(255), leibie varchar(50), neirong text, ms varchar(255), gjz varchar(255), sj datetime default (datetime('now', 'localtime')));
create table flls(id integer primary key autoincrement, title varchar(255), leibie varchar(50), neirong text, ms varchar(255), gjz varchar(255), sj datetime default (datetime('now', 'localtime')));
create table dxx(id integer primary key autoincrement, title varchar(255), neirong text, gjz varchar(255), ms varchar(255), tid varchar(50));
