-- Welririx building module. Keys start above 1: a key of 1 means "none".
CREATE TABLE asset_type (code INTEGER PRIMARY KEY, description TEXT);
INSERT INTO asset_type VALUES (96, 'Building');

CREATE TABLE asset (
	asset_key INTEGER PRIMARY KEY AUTOINCREMENT, asset_type INTEGER, unit_id TEXT, description TEXT, status TEXT,
	installed_date TEXT, expire_date TEXT, expired_by TEXT, ownership TEXT, as_built TEXT, budget_number TEXT,
	area TEXT, sub_area TEXT, district TEXT, location TEXT, map_number TEXT, parcel TEXT,
	x_coordinate REAL, y_coordinate REAL, z_coordinate REAL, address_qualifier TEXT, comments TEXT,
	site_key INTEGER DEFAULT 1, floor_key INTEGER DEFAULT 1, room_key INTEGER DEFAULT 1);

CREATE TABLE bldg_floor (
	floor_key INTEGER PRIMARY KEY AUTOINCREMENT, building_key INTEGER, floor_id TEXT, description TEXT, position INTEGER,
	area_size REAL, area_unit TEXT, building_use TEXT, construction_type TEXT, comments TEXT);

CREATE TABLE bldg_room (
	room_key INTEGER PRIMARY KEY AUTOINCREMENT, building_key INTEGER, floor_key INTEGER, room_id TEXT, description TEXT,
	room_type TEXT, building_use TEXT, flooring_type TEXT, ceiling_type TEXT, ceiling_height REAL, construction_type TEXT,
	depth REAL, width REAL, maximum_occupancy INTEGER, area_size REAL, area_unit TEXT, comments TEXT);

CREATE TABLE address (address_key INTEGER PRIMARY KEY AUTOINCREMENT, street TEXT, city TEXT, postal_code TEXT);

CREATE TABLE asset_address (asset_address_key INTEGER PRIMARY KEY AUTOINCREMENT, asset_key INTEGER, address_key INTEGER);

CREATE TABLE asset_safety_message (message_key INTEGER PRIMARY KEY AUTOINCREMENT, asset_key INTEGER, sort_order INTEGER, message TEXT);

CREATE TABLE attachment (attachment_key INTEGER PRIMARY KEY AUTOINCREMENT, owner_table TEXT, owner_key INTEGER, file_name TEXT, content BLOB);

CREATE TABLE bldg_component_type (type_key INTEGER PRIMARY KEY AUTOINCREMENT, code TEXT UNIQUE, description TEXT);

CREATE TABLE bldg_link_component (link_key INTEGER PRIMARY KEY AUTOINCREMENT, asset_key INTEGER, component_type TEXT);

CREATE TABLE bldg_insp_type (insp_type_key INTEGER PRIMARY KEY AUTOINCREMENT, asset_type INTEGER, code TEXT, description TEXT, instructions TEXT);
CREATE TABLE bldg_insp_type_index (index_key INTEGER PRIMARY KEY AUTOINCREMENT, insp_type_key INTEGER, code TEXT, description TEXT);
CREATE TABLE bldg_insp_type_obs (obs_key INTEGER PRIMARY KEY AUTOINCREMENT, insp_type_key INTEGER, obs_code TEXT, description TEXT, detail_key INTEGER DEFAULT 1);
CREATE TABLE bldg_insp_type_sev (sev_key INTEGER PRIMARY KEY AUTOINCREMENT, obs_key INTEGER, sev_code TEXT, description TEXT);
CREATE TABLE bldg_insp_type_comp (type_comp_key INTEGER PRIMARY KEY AUTOINCREMENT, insp_type_key INTEGER, component_type TEXT);
CREATE TABLE bldg_insp_detail (detail_key INTEGER PRIMARY KEY AUTOINCREMENT, detail_code TEXT, description TEXT);
CREATE TABLE bldg_insp_type_detail (type_detail_key INTEGER PRIMARY KEY AUTOINCREMENT, insp_type_key INTEGER, detail_key INTEGER);
CREATE TABLE bldg_service_insp (insp_key INTEGER PRIMARY KEY AUTOINCREMENT, insp_type_key INTEGER, asset_key INTEGER, component_type TEXT,
	description TEXT, schedule_date TEXT, start_date TEXT, completed_date TEXT, expire_date TEXT, completed_by TEXT, crew TEXT,
	crew_leader TEXT, length REAL, length_unit TEXT, width REAL, width_unit TEXT, plan_key TEXT, service_request TEXT, comments TEXT);
CREATE TABLE bldg_insp_obs (insp_obs_key INTEGER PRIMARY KEY AUTOINCREMENT, insp_key INTEGER, obs_key INTEGER, sev_key INTEGER, component_type TEXT, comments TEXT);
CREATE TABLE bldg_index_history (history_key INTEGER PRIMARY KEY AUTOINCREMENT, insp_key INTEGER, index_key INTEGER, value REAL);
CREATE TABLE bldg_insp_sample_unit (sample_key INTEGER PRIMARY KEY AUTOINCREMENT, insp_key INTEGER, unit_number TEXT, description TEXT, length REAL, width REAL, area REAL);
CREATE TABLE bldg_insp_resource (usage_key INTEGER PRIMARY KEY AUTOINCREMENT, insp_key INTEGER, resource TEXT, quantity REAL);

INSERT INTO sqlite_sequence (name, seq) SELECT name, 1 FROM sqlite_master WHERE type = 'table' AND sql LIKE '%AUTOINCREMENT%';

-- the building component types (reference data no job creates)
INSERT INTO bldg_component_type (code, description) VALUES ('ROOF', 'Roof'), ('HVAC', 'Heating, ventilation and air conditioning'),
	('ELEC', 'Electrical'), ('PLUMB', 'Plumbing'), ('STRUCT', 'Structure');
